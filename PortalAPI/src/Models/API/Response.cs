/*
 * Reply envelope that every *Response class here inherits unchanged: Code, Token, Data and Msg.
 */
using System;

namespace PortalAPI.Models.API
{
    public class Response
    {
        public Int32 Code { get; set; }

        public String Token { get; set; }

        public Data Data { get; set; }

        public String[] Msg { get; set; }
    }
}
