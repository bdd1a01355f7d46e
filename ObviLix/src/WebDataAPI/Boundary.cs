namespace ObviLix.WebDataAPI
{
    /// <summary>
    /// Upper limits of the service's numeric fields.
    /// </summary>
    public static class Boundary
    {
        public static class MaxDecimal
        {
            /// <summary>
            /// Largest revenue the service stores (a money column of 19 digits, 4 after the point).
            /// </summary>
            public const decimal REVENUE = 999999999999999.9999m;
        }
    }
}
