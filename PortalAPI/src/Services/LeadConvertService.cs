/*
 * Converts a lead into company, individual, contact and optional opportunity records by building
 * one LeadConvert request and sending it through a MaxWebDataClient. Post decrypts the caller's
 * token and rejects any token whose PortalCategoryKey is not 11. It then asks getTarget for the
 * Target object and the rule builders for the field-copy Rules, and the Target mode and the
 * CreateNewContact and CreateOpp flags decide which rule sets go in. When Version is 17.4 or
 * above, Post first fetches field mapping and lead metadata with the request from
 * getFieldMappingRequest and passes custom field keys and the mapping into the builders; otherwise
 * the builders return only their fixed rules. Validation failures return JsonHelper error
 * responses, while any exception becomes an object with Code -1 and the exception message.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

using ObviLix;
using PortalAPI.Utilities;
using static PortalAPI.Utilities.EncryptionHelper;

namespace PortalAPI.Services
{
    /// <summary>
    /// The class keeps no fields; every call to Post builds its own client and JSON objects, so
    /// calls share nothing.
    /// </summary>
    public class LeadConvertService
    {
        /// <summary>
        /// Returns the gateway's LeadConvert response on success. The request has the shape
        /// Payload{Data{Source, Target, Rules}, Options{CopyNotes, CopyDocuments}}, and Target is
        /// one of ExistingContact, ExistingIndividual, ExistingCompany, NewIndividual or
        /// NewCompanyAndContact. Any other Target text adds no mode entries and no rules but is
        /// still sent. TargetKey and TargetParentKey must be keys whose Base64 decoding contains
        /// their type name, because getTarget routes them by that text.
        /// </summary>
        public JObject Post(string Token, string CustomerAlias, JObject Source, string LeadKey, string Target, string TargetKey, string TargetParentKey, bool CreateNewContact,
                            string FirstName, string LastName, string CompanyName, string AccountMgrUID, string ContactFirstName, string ContactLastName,
                            bool CreateOpp, string OppObjective, string OppDescription, String PartnerKey, string Version = "")
        {
            JObject value = new JObject();         
            JObject request = new JObject();
            JObject payload = new JObject();
            // retResp stays empty until LeadConvert returns, and LeadConvert is the last step in
            // the try, so the catch can add Code and Msg without a duplicate-name error.
            JObject retResp = new JObject();

            MaxWebDataClient maxGateway = null;

            try
            {

                //Decrypt token
                string decryptGatewayToken = Decrypt(Token, PassPhrase);
                // If the decrypted text is not JSON, Parse throws and the catch answers with Code
                // -1; the dynamic reads below take the token properties of those names.
                dynamic gatewayToken = JObject.Parse(decryptGatewayToken);
                string webDataToken = gatewayToken.WebDataToken;
                string PortalUserAbEntryKey = gatewayToken.PortalUserAbEntryKey;
                int PortalCategoryKey = gatewayToken.PortalCategoryKey;
                // Only category 11 passes; any other value returns the access-denied error before
                // a client is built or any gateway call is made.
                if (PortalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                // The endpoint comes from the WebDataURL app setting, and the token must be set on
                // the client before FieldMapping or LeadConvert is called on it.
                string endpointURL = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                maxGateway = new MaxWebDataClient(endpointURL);
                maxGateway.token = webDataToken;

                // Both copy options are sent with every conversion, whatever the Target mode.
                var options = new JObject();
                options.Add("CopyNotes", true);
                options.Add("CopyDocuments", true);
                // Payload->Data->Target
                JObject target = getTarget(Target, CreateNewContact, TargetParentKey, TargetKey, PartnerKey);
                // A Code on the target means a key type was rejected, and the error goes back
                // before any field mapping or conversion call is made.
                if (target["Code"] != null) return JsonHelper.ErrorResponse((string)target["Msg"]);
                if (CreateOpp)
                {
                    // The opportunity target always has a null Key and is linked to the single
                    // PartnerKey; the matching Objective and Description rules are added further
                    // down under the same flag.
                    target.Add("Opportunity", new JObject
                       {
                           new JProperty("Key", null),
                           new JProperty("PartnerKeys", new JArray(PartnerKey))
                       });
                }

                // Payload->Data->Rules
                JObject rule = new JObject();
                // These empty defaults are replaced by one of the two branches below before use.
                JArray companyRule = new JArray();
                JArray indidvidualRule = new JArray();
                JArray contactRule = new JArray();

                // An omitted Version counts as one below 17.4; any other text that is not a number
                // throws here and the catch returns Code -1 without calling LeadConvert. Version is
                // read with a period as the decimal separator, whatever the server's culture. At
                // 17.4 or above the rules include the custom fields read from the field mapping;
                // below it only the fixed standard fields are sent.
                if (!String.IsNullOrEmpty(Version) && double.Parse(Version, System.Globalization.CultureInfo.InvariantCulture) >= 17.4)
                {

                    // One call returns both the lead field metadata and the stored field mapping.
                    // The code below indexes into both sections, so a response missing either one
                    // throws and ends in the catch.
                    JObject fieldMappingRequest = getFieldMappingRequest();
                    JObject response = maxGateway.FieldMapping(fieldMappingRequest);
                    // Each metadata entry is later read for its Key and its AppliesTo list of
                    // record kinds.
                    JArray udfs = (JArray)response["$METADATA"]["Data"];


                    JArray companyUDF = new JArray();
                    JArray individualUDF = new JArray();
                    JArray contactUDF = new JArray();
                    // If the mapping stays empty, the rule builders copy every custom field to the
                    // same path with /Lead/ rewritten to /AbEntry/.
                    JArray mapping = new JArray();

                    if (((JArray)response["FieldMapping"]["Data"]).Count > 0)
                    {
                        // Only the Fields of the first mapping record are used; any further
                        // records in Data are ignored.
                        mapping = (JArray)response["FieldMapping"]["Data"].FirstOrDefault()["Fields"];
                    }

                    foreach (JObject udf in udfs)
                    {
                        // Only keys containing Udf/$TYPEID count as custom fields. A field whose
                        // AppliesTo names several kinds is added to each matching list, so one key
                        // can feed company, individual and contact rules at once.
                        if (udf["Key"].ToString().Contains("Udf/$TYPEID"))
                        {
                            if (udf["AppliesTo"].ToObject<string[]>().Contains("Company"))
                            {
                                companyUDF.Add(udf["Key"]);
                            }
                            if (udf["AppliesTo"].ToObject<string[]>().Contains("Individual"))
                            {
                                individualUDF.Add(udf["Key"]);
                            }
                            if (udf["AppliesTo"].ToObject<string[]>().Contains("Contact"))
                            {
                                contactUDF.Add(udf["Key"]);
                            }
                        }
                    }

                    // Each builder starts from its fixed rules and appends one rule per custom
                    // field in its list, unless the mapping turns that field off.
                    companyRule = getCompanyRules(mapping, companyUDF);
                    indidvidualRule = getIndividualRules(mapping, individualUDF);
                    contactRule = getContactRules(mapping, contactUDF);
                }
                else
                {
                    // With no arguments the UDF lists are null, so the builders skip their custom
                    // field loops and return only the fixed rules.
                    companyRule = getCompanyRules();
                    indidvidualRule = getIndividualRules();
                    contactRule = getContactRules();
                }

                // The rule sets added here use the same names, Company, Individual and Contact, as
                // the entries getTarget builds for each mode.
                switch (Target)
                {
                    // if it's existing individual, we are allowed to create new contact, no other rules required.
                    case "ExistingContact":
                        // An existing contact gets no rules, so Rules stays empty unless CreateOpp
                        // adds Opportunity.
                        break;
                    case "ExistingIndividual":
                        // For an existing individual or company, no rules are sent for the record
                        // itself; Contact rules are added only when a new contact is requested.
                        if (CreateNewContact)
                        {
                            rule.Add("Contact", contactRule);
                        }
                        break;
                    // If it's existing company, we are allowed to create new contact, no other rules required.
                    case "ExistingCompany":
                        if (CreateNewContact)
                        {
                            rule.Add("Contact", contactRule);
                        }
                        break;
                    // If it's new individual, we are allowed to create new contact
                    case "NewIndividual":
                        // A new individual always gets the 18 individual rules, which include
                        // company name and address fields, plus contact rules when a new contact
                        // is requested.
                        rule.Add("Individual", indidvidualRule);
                        if (CreateNewContact)
                        {
                            rule.Add("Contact", contactRule);
                        }
                        break;
                    // new company and new contact 
                    case "NewCompanyAndContact":
                        // Contact rules here depend on CreateNewContact, while getTarget adds a
                        // Contact entry to the target for this mode in every case.
                        rule.Add("Company", companyRule);
                        if (CreateNewContact)
                        {
                            rule.Add("Contact", contactRule);
                        }
                        break;
                }

                if (CreateOpp)
                {
                    // Opportunity rules are added for any Target mode, including ExistingContact.
                    rule.Add("Opportunity", getOpportunityRules());
                }


                // Payload->Data
                value.Add("Source", Source);
                // Source is added as received, with no checks on its content.
                value.Add("Target", target);
                value.Add("Rules", rule);

                // Payload
                payload.Add("Data", value);
                payload.Add("Options", options);

                // Root
                request.Add("Payload", payload);

                // The gateway's answer is returned to the caller as is, whether it reports success
                // or an error.
                retResp = maxGateway.LeadConvert(request);
            }
            catch (Exception ex)
            {
                // Every exception ends here with Code -1 and the exception's own message, whether
                // it comes from token parsing, version parsing, a malformed field mapping
                // response, a repeated property in getTarget or a throwing gateway call.
                retResp.Add("Code", -1);
                retResp.Add("Msg", ex.Message);
            }


            return retResp;
        }

        //Target property
        private JObject getTarget(string Target, bool CreateNewContact, string parentKey, string targetKey, string partnerKey)
        {
            // Builds the Target object in two passes. The first places the parent and target keys
            // under Company, Individual or Contact according to the text of their Base64 decoding.
            // The second adds entries for the records the Target mode creates, each with a null
            // Key and the partner key. For example, Target ExistingCompany with CreateNewContact
            // true, an empty parent key and a target key whose decoding contains Company gives
            // {Company:{Key:targetKey}, Contact:{ParentKey:targetKey, Key:null,
            // PartnerKey:partnerKey}}.
            JObject value = new JObject();

            // The decoded text only picks the entry name; the Key written out is always the key as
            // passed, still encoded.
            string tmpTargetType = "";
            string tmpParentType = "";
            if (!String.IsNullOrEmpty(parentKey))
                tmpParentType = Base64Decode(parentKey);
            if (!String.IsNullOrEmpty(targetKey))
                tmpTargetType = Base64Decode(targetKey);

            // The parent key is placed under Company or Individual according to its decoded type.
            // A later Add of the same property name throws, so a parent and a target of the same
            // type, or a mode that also adds that name, cannot be combined; NewCompanyAndContact
            // replaces the Company entry instead.
            if (!String.IsNullOrEmpty(parentKey))
            {
                // Company is tested before Individual, so decoded text containing both words is
                // treated as a company.
                if (tmpParentType.Contains("Company"))
                {
                    JObject oParentKey = new JObject();
                    oParentKey.Add("Key", parentKey);
                    value.Add("Company", oParentKey);
                }
                else if (tmpParentType.Contains("Individual"))
                {
                    JObject oParentKey = new JObject();
                    oParentKey.Add("Key", parentKey);
                    value.Add("Individual", oParentKey);
                }
                else
                {
                    // An unrecognised type does not stop the method: Code and Msg are returned
                    // alongside any other entries, and Post rejects the whole target. If both keys
                    // are unrecognised, the second Add of Code throws, and Post reports that
                    // exception instead.
                    value.Add("Code", -1);
                    value.Add("Msg", "Invalid parentType. Currently, getTarget() only support Company and Individual.");
                }
            }
            if (!String.IsNullOrEmpty(targetKey))
            {
                // Tests run in the order Company, Individual, Contact, and the first word found in
                // the decoded text wins.
                if (tmpTargetType.Contains("Company"))
                {
                    JObject oTargetKey = new JObject();
                    oTargetKey.Add("Key", targetKey);
                    value.Add("Company", oTargetKey);
                }

                else if (tmpTargetType.Contains("Individual"))
                {
                    JObject oTargetKey = new JObject();
                    oTargetKey.Add("Key", targetKey);
                    value.Add("Individual", oTargetKey);
                }
                else if (tmpTargetType.Contains("Contact"))
                {
                    // An existing contact carries the parent key as passed, even when that is
                    // empty or null.
                    JObject contactParam = new JObject
                                    {
                                        new JProperty("ParentKey", parentKey),
                                        new JProperty("Key", targetKey)
                                    };
                    value.Add("Contact", contactParam);
                }
                else
                {
                    // Contact is accepted for the target key only; a parent key that decodes as a
                    // contact falls into the parent error above.
                    value.Add("Code", -1);
                    value.Add("Msg", "Invalid targetType. Currently, getTarget() only support Contact, Company and Individual.");
                }
            }

            // The second pass runs even when the first pass recorded a Code, because Post checks
            // for Code only after this method returns.
            switch (Target)
            {
                // if it's existing individual, we are allowed to create new contact, no other rules required.
                case "ExistingContact":
                    break;
                case "ExistingIndividual":
                    // The new contact's parent is the target key itself. If the target key decoded
                    // as a Contact, the Contact name is already taken and this Add throws.
                    if (CreateNewContact)
                    {
                        JObject contactParam = new JObject
                        {
                            new JProperty("ParentKey", targetKey),
                            new JProperty("Key", null),
                            new JProperty("PartnerKey",partnerKey)
                        };
                        value.Add("Contact", contactParam);
                    }
                    break;
                // If it's existing company, we are allowed to create new contact, no other rules required.
                case "ExistingCompany":
                    if (CreateNewContact)
                    {
                        // Same shape as the individual case, with the existing company's target
                        // key as the new contact's parent.
                        JObject contactParam = new JObject
                        {
                            new JProperty("ParentKey", targetKey),
                            new JProperty("Key", null),
                            new JProperty("PartnerKey",partnerKey)
                        };
                        value.Add("Contact", contactParam);
                    }
                    break;
                // If it's new individual, we are allowed to create new contact
                case "NewIndividual":
                    // Entries for new records carry a null Key and the partner key.
                    JObject individualParam = new JObject();
                    individualParam.Add("Key", null);
                    individualParam.Add("PartnerKey", partnerKey);

                    // If the first pass already placed an Individual entry from either key, this
                    // Add throws.
                    value.Add("Individual", individualParam);
                    if (CreateNewContact)
                    {
                        // ParentKey is null because the new individual has no key yet to point to.
                        JObject contactParam = new JObject
                        {
                            new JProperty("ParentKey", null),
                            new JProperty("Key", null),
                            new JProperty("PartnerKey",partnerKey)
                        };
                        value.Add("Contact", contactParam);
                    }
                    break;
                // new company and new contact 
                case "NewCompanyAndContact":
                    JObject companyParam = new JObject();
                    // Only an empty string counts as no parent here; a null parentKey reaches the
                    // else branch, which also writes a null Key. A non-empty parent key is written
                    // as the company Key.
                    if (parentKey == "")
                    {
                        companyParam.Add("Key", null);
                    }
                    else
                    {
                        companyParam.Add("Key", parentKey);
                    }
                    companyParam.Add("PartnerKey", partnerKey);
                    // The indexer replaces any Company entry from the first pass instead of
                    // throwing, so this mode can be combined with a company parent key.
                    value["Company"] = companyParam;
                    JObject tmpContactParam = new JObject
                        {
                            new JProperty("ParentKey", null),
                            new JProperty("Key", null),
                            new JProperty("PartnerKey",partnerKey)
                        };
                    // This Contact is added whatever CreateNewContact says, and the Add throws if
                    // the target key already produced a Contact entry.
                    value.Add("Contact", tmpContactParam);
                    break;
            }
            return value;
        }

        #region getRules........................................................................

        /**
         * 
         * Notice: Individual AppliesTo Individual and Contact(Contact doesn't have identity UDF).
         * Contact Rules cannot have identity UDF.
         * */
        private JArray getIndividualRules(JArray mapping = null, JArray individualUDF = null)
        {
            // Returns 18 fixed rules, each pairing a Destination path on the new record with the
            // /Lead/ Source path it is copied from, followed by any custom field rules. Both
            // arguments are optional, but mapping must not be null when individualUDF is given,
            // because the loop reads mapping.Count.
            JArray individualRules = new JArray();
            //AbEntry
            JObject abEntryCompanyNameRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/CompanyName"),
                new JProperty("Source", "/Lead/CompanyName")
            };
            individualRules.Add(abEntryCompanyNameRules);

            JObject abEntryMrMsRules = new JObject
            {
               new JProperty("Destination", "/AbEntry/MrMs"),
               new JProperty("Source", "/Lead/MrMs")
            };
            individualRules.Add(abEntryMrMsRules);

            JObject abEntryFirstNameRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/FirstName"),
                new JProperty("Source", "/Lead/FirstName")
            };
            individualRules.Add(abEntryFirstNameRules);

            JObject abEntryLastNameRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/LastName"),
                new JProperty("Source", "/Lead/LastName")
            };
            individualRules.Add(abEntryLastNameRules);

            JObject abEntrySalutationRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Salutation"),
                new JProperty("Source", "/Lead/Salutation")
            };
            individualRules.Add(abEntrySalutationRules);

            JObject abEntryPositionRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Position"),
                new JProperty("Source", "/Lead/Position")
            };
            individualRules.Add(abEntryPositionRules);

            // The lead's Email address goes to the record's Email1 address.
            JObject abEntryEmail1Rules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Email1/Address"),
                new JProperty("Source", "/Lead/Email/Address")
            };
            individualRules.Add(abEntryEmail1Rules);

            // The account manager is taken from the lead's AssignedTo field.
            JObject abEntryAccountManagerRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/AccountManager"),
                new JProperty("Source", "/Lead/AssignedTo")
            };
            individualRules.Add(abEntryAccountManagerRules);

            JObject abEntryWebSiteRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/WebSite"),
                new JProperty("Source", "/Lead/WebSite")
            };
            individualRules.Add(abEntryWebSiteRules);

            JObject abEntryAddressAddressLine1Rules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/AddressLine1"),
                new JProperty("Source", "/Lead/Address/AddressLine1")
            };
            individualRules.Add(abEntryAddressAddressLine1Rules);

            JObject abEntryAddressAddressLine2Rules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/AddressLine2"),
                new JProperty("Source", "/Lead/Address/AddressLine2")
            };
            individualRules.Add(abEntryAddressAddressLine2Rules);

            JObject abEntryAddressCityRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/City"),
                new JProperty("Source", "/Lead/Address/City")
            };
            individualRules.Add(abEntryAddressCityRules);

            JObject abEntryAddressCountryRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/Country"),
                new JProperty("Source", "/Lead/Address/Country")
            };
            individualRules.Add(abEntryAddressCountryRules);

            JObject abEntryAddressStateProvinceRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/StateProvince"),
                new JProperty("Source", "/Lead/Address/StateProvince")
            };
            individualRules.Add(abEntryAddressStateProvinceRules);

            JObject abEntryAddressZipCodeRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/ZipCode"),
                new JProperty("Source", "/Lead/Address/ZipCode")
            };
            individualRules.Add(abEntryAddressZipCodeRules);

            JObject abEntryPhone1NumberRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Phone1/Number"),
                new JProperty("Source", "/Lead/Phone1/Number")
            };
            individualRules.Add(abEntryPhone1NumberRules);

            JObject abEntryPhone2NumberRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Phone2/Number"),
                new JProperty("Source", "/Lead/Phone2/Number")
            };
            individualRules.Add(abEntryPhone2NumberRules);

            // PartnerKey is copied for individuals and companies but not for contacts.
            JObject abEntrypartnerKeyRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/PartnerKey"),
                new JProperty("Source", "/Lead/PartnerKey")
            };
            individualRules.Add(abEntrypartnerKeyRules);

            // Custom field rules are appended after the fixed ones, in the order of the list built
            // in Post.
            if (individualUDF != null)
            {
                foreach (string udf in individualUDF)
                {
                    // With no mapping entries, every custom field is copied to the same path under
                    // /AbEntry/, so a key /Lead/X becomes /AbEntry/X.
                    if (mapping.Count > 0)
                    {
                        // Finds the first mapping entry whose Source has content and whose Source
                        // Key equals the custom field key; entries with an empty Source fail the
                        // HasValues test and never match.
                        if (mapping.Where(m => m["Source"].HasValues ? udf == m["Source"]["Key"].ToString() : false).FirstOrDefault() is JObject convertRules)
                        {
                            JObject options = null;
                            // Option is turned into text and parsed again, so it must hold a JSON
                            // object, either as an object or as a JSON string.
                            options = JObject.Parse(convertRules["Option"].ToString());
                            // A missing BeConverted counts as true; an explicit false drops the
                            // field entirely, with no fallback rule.
                            if (options["BeConverted"]?.ToObject<bool>() ?? true)
                            {

                                // A mapped field goes to the Destination Key chosen in the
                                // mapping, which can differ from the plain path rewrite.
                                individualRules.Add(new JObject
                                {
                                    new JProperty("Destination", convertRules["Destination"]["Key"].ToString()),
                                    new JProperty("Source", udf)
                                });
                            }
                        }
                        else
                        {
                            // A field absent from a non-empty mapping still converts, using the
                            // /Lead/ to /AbEntry/ rewrite.
                            individualRules.Add(new JObject
                            {
                                new JProperty("Destination", udf.Replace("/Lead/", "/AbEntry/")),
                                new JProperty("Source", udf)
                            });
                        }
                    }
                    else
                    {
                        individualRules.Add(new JObject
                        {
                            new JProperty("Destination", udf.Replace("/Lead/", "/AbEntry/")),
                            new JProperty("Source", udf)
                        });
                    }
                }
            }
            return individualRules;
        }

        /// <summary>
        /// Returns 10 fixed company rules covering name, account manager, website, address and
        /// partner key, with no personal names, email or phones. Any custom field rules follow and
        /// are built the same way as in getIndividualRules.
        /// </summary>
        private JArray getCompanyRules(JArray mapping = null, JArray companyUDF = null)
        {
            JArray companyRules = new JArray();

            JObject abEntryCompanyNameRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/CompanyName"),
                new JProperty("Source", "/Lead/CompanyName")
            };
            companyRules.Add(abEntryCompanyNameRules);

            JObject abEntryAccountManagerRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/AccountManager"),
                new JProperty("Source", "/Lead/AssignedTo")
            };
            companyRules.Add(abEntryAccountManagerRules);

            JObject abEntryWebSiteRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/WebSite"),
                new JProperty("Source", "/Lead/WebSite")
            };
            companyRules.Add(abEntryWebSiteRules);

            JObject abEntryAddressAddressLine1Rules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/AddressLine1"),
                new JProperty("Source", "/Lead/Address/AddressLine1")
            };
            companyRules.Add(abEntryAddressAddressLine1Rules);

            JObject abEntryAddressAddressLine2Rules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/AddressLine2"),
                new JProperty("Source", "/Lead/Address/AddressLine2")
            };
            companyRules.Add(abEntryAddressAddressLine2Rules);

            JObject abEntryAddressCityRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/City"),
                new JProperty("Source", "/Lead/Address/City")
            };
            companyRules.Add(abEntryAddressCityRules);

            JObject abEntryAddressCountryRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/Country"),
                new JProperty("Source", "/Lead/Address/Country")
            };
            companyRules.Add(abEntryAddressCountryRules);

            JObject abEntryAddressStateProvinceRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/StateProvince"),
                new JProperty("Source", "/Lead/Address/StateProvince")
            };
            companyRules.Add(abEntryAddressStateProvinceRules);

            JObject abEntryAddressZipCodeRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Address/ZipCode"),
                new JProperty("Source", "/Lead/Address/ZipCode")
            };
            companyRules.Add(abEntryAddressZipCodeRules);

            JObject abEntrypartnerKeyRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/PartnerKey"),
                new JProperty("Source", "/Lead/PartnerKey")
            };
            companyRules.Add(abEntrypartnerKeyRules);

            if (companyUDF != null)
            {
                foreach (string udf in companyUDF)
                {
                    if (mapping.Count > 0)
                    {
                        if (mapping.Where(m => m["Source"].HasValues ? udf == m["Source"]["Key"].ToString() : false).FirstOrDefault() is JObject convertRules)
                        {
                            JObject options = null;
                            options = JObject.Parse(convertRules["Option"].ToString());
                            // Unlike the individual and contact builders, this one checks for a
                            // mapping entry without a Destination and skips it. Such an entry adds
                            // no rule, just like an explicit BeConverted false.
                            if (convertRules["Destination"] != null && (options["BeConverted"]?.ToObject<bool>() ?? true))
                            {
                            
                                companyRules.Add(new JObject
                                {
                                    new JProperty("Destination", convertRules["Destination"]["Key"].ToString()),
                                    new JProperty("Source", udf)
                                });
                            }
                        }
                        else
                        {
                            companyRules.Add(new JObject
                            {
                                new JProperty("Destination", udf.Replace("/Lead/", "/AbEntry/")),
                                new JProperty("Source", udf)
                            });
                        }
                    }
                    else
                    {
                        companyRules.Add(new JObject
                        {
                            new JProperty("Destination", udf.Replace("/Lead/", "/AbEntry/")),
                            new JProperty("Source", udf)
                        });
                    }
                }
            }

            return companyRules;
        }

        /// <summary>
        /// Parses a mapping entry's Destination as JSON text and reports whether it has a Folder
        /// property, so Destination must be an object or a JSON string or Parse throws. For
        /// example, a Destination with Key and Folder gives true, and one with only Key gives
        /// false. The field mapping request asks for Destination.Folder.Path, which is the property
        /// tested here.
        /// </summary>
        private static bool CheckHasConvertedForAll(JToken value)
        {
            bool containsConvert4All = false;
            var converttarget = JObject.Parse(value["Destination"].ToString());
            if (converttarget["Folder"] != null)
                containsConvert4All = true;
            return containsConvert4All;
        }

        /// <summary>
        /// Unlike the individual rules, the website source here is spelt /Lead/Website.
        /// </summary>
        private JArray getContactRules(JArray mapping = null, JArray contactUDF = null)
        {
            // Returns 10 fixed contact rules covering MrMs, names, salutation, position, email,
            // account manager, website and phones, with no company name, address or partner key.
            // Any custom field rules follow.
            JArray contactRules = new JArray();
            JObject converAbEntryMrMsRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/MrMs"),
                new JProperty("Source", "/Lead/MrMs")
            };
            contactRules.Add(converAbEntryMrMsRules);

            JObject converAbEntryLastNameRules = new JObject
            {
                 new JProperty("Destination", "/AbEntry/LastName"),
                 new JProperty("Source", "/Lead/LastName")
            };
            contactRules.Add(converAbEntryLastNameRules);

            JObject converAbEntryFirstNameRules = new JObject
            {
                 new JProperty("Destination", "/AbEntry/FirstName"),
                 new JProperty("Source", "/Lead/FirstName")
            };
            contactRules.Add(converAbEntryFirstNameRules);


            JObject converAbEntrySalutationRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Salutation"),
                new JProperty("Source", "/Lead/Salutation")
            };
            contactRules.Add(converAbEntrySalutationRules);

            JObject converAbEntryPositionRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Position"),
                new JProperty("Source", "/Lead/Position")
            };
            contactRules.Add(converAbEntryPositionRules);

            JObject converAbEntryEmail1Rules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Email1/Address"),
                new JProperty("Source", "/Lead/Email/Address")
            };
            contactRules.Add(converAbEntryEmail1Rules);

            JObject abEntryAccountManagerRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/AccountManager"),
                new JProperty("Source", "/Lead/AssignedTo")
            };
            contactRules.Add(abEntryAccountManagerRules);

            JObject converAbEntryWebSiteRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/WebSite"),
                new JProperty("Source", "/Lead/Website")
            };
            contactRules.Add(converAbEntryWebSiteRules);

            JObject converAbEntryPhone1NumberRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Phone1/Number"),
                new JProperty("Source", "/Lead/Phone1/Number")
            };
            contactRules.Add(converAbEntryPhone1NumberRules);

            JObject converAbEntryPhone2NumberRules = new JObject
            {
                new JProperty("Destination", "/AbEntry/Phone2/Number"),
                new JProperty("Source", "/Lead/Phone2/Number")
            };
            contactRules.Add(converAbEntryPhone2NumberRules);

            // The lookup, the BeConverted default and the path-rewrite fallback work as in
            // getIndividualRules.
            if (contactUDF != null)
            {
                foreach (string udf in contactUDF)
                {
                    if (mapping.Count > 0)
                    {
                        if (mapping.Where(m => m["Source"].HasValues ? udf == m["Source"]["Key"].ToString() : false).FirstOrDefault() is JObject convertRules)
                        {
                            JObject options = null;
                            options = JObject.Parse(convertRules["Option"].ToString());
                            if (options["BeConverted"]?.ToObject<bool>() ?? true)
                            {

                                contactRules.Add(new JObject
                                  {
                                       new JProperty("Destination", convertRules["Destination"]["Key"].ToString()),
                                       new JProperty("Source", udf)
                                  });
                            }
                        }
                        else
                        {
                            contactRules.Add(new JObject
                            {
                                new JProperty("Destination", udf.Replace("/Lead/", "/AbEntry/")),
                                new JProperty("Source", udf)
                            });
                        }
                    }
                    else
                    {
                        contactRules.Add(new JObject
                        {
                            new JProperty("Destination", udf.Replace("/Lead/", "/AbEntry/")),
                            new JProperty("Source", udf)
                        });
                    }
                }
            }
            return contactRules;
        }

        /// <summary>
        /// Both rules copy within /Opportunity, with Source and Destination on the same path; Post
        /// adds them only when CreateOpp is set.
        /// </summary>
        private JArray getOpportunityRules()
        {
            JArray oppRules = new JArray();
            JObject objectiveRules = new JObject
            {
                new JProperty("Destination", "/Opportunity/Objective"),
                new JProperty("Source", "/Opportunity/Objective")
            };
            JObject descrittionRules = new JObject
            {
               new JProperty("Destination", "/Opportunity/Description"),
               new JProperty("Source", "/Opportunity/Description")
            };
            // Objective is placed before Description in the array.
            oppRules.Add(objectiveRules);
            oppRules.Add(descrittionRules);

            return oppRules;
        }
        #endregion
        #region helpers
        /// <summary>
        /// Builds the single request Post sends to FieldMapping when Version is 17.4 or above. The
        /// FieldMapping part filters mapping records by EntityType 19 and names the fields wanted
        /// from each, including Fields.Source.Key, Fields.Destination.Key and Fields.Option, which
        /// the rule builders read. The $METADATA part searches keys under the /Lead tree and asks
        /// for Key and AppliesTo, which Post uses to sort custom fields by record kind.
        /// </summary>
        private JObject getFieldMappingRequest()
        {
            // Fields in each Scope are listed with the value 1, and nested objects list their own
            // sub-fields the same way.
            JObject request = new JObject
                {
                    new JProperty("FieldMapping",new JObject
                    {
                        new JProperty("Criteria", new JObject
                        {
                            new JProperty("SearchQuery", new JObject
                            {
                                new JProperty("EntityType", new JObject{
                                    new JProperty("$EQ",19)
                                })
                            })
                        }),
                        new JProperty("Scope", new JObject
                        {
                            new JProperty("Fields", new JObject
                            {
                                new JProperty("Key", 1),
                                new JProperty("Description", 1),

                                new JProperty("entitytype", new JObject{
                                    new JProperty("value",1),
                                    new JProperty("displayvalue",1)
                                }),
                                new JProperty("Tag", 1),
                                new JProperty("Fields", new JObject
                                {
                                    new JProperty("Source", new JObject
                                    {
                                        new JProperty("Key", 1),
                                        new JProperty("Name", 1),
                                        new JProperty("Type", 1),

                                    }),
                                    new JProperty("Destination", new JObject
                                    {
                                        new JProperty("Key", 1),
                                        new JProperty("Name", 1),
                                        new JProperty("Type", 1),
                                        new JProperty("Folder", new JObject{
                                            new JProperty("Path", 1)
                                        })
                                    }),
                                    new JProperty("Option", 1)
                                })
                            })

                        })
                    }),
                   {
                       "$METADATA",new JObject
                        {
                            new JProperty("Scope", new JObject
                            {
                                new JProperty("Fields", new JObject
                                {
                                    new JProperty("Key", 1),
                                    new JProperty("Name", 1),
                                    new JProperty("Type", 1),
                                    new JProperty("Alias", new JArray(1)),
                                    new JProperty("Folder", new JObject
                                    {
                                        new JProperty("Key", 1),
                                        new JProperty("Path", 1)
                                    }),
                                    new JProperty("AppliesTo", new JArray(1))
                                })
                            }),
                            new JProperty("Criteria", new JObject
                            {
                                new JProperty("SearchQuery", new JObject
                                {
                                    new JProperty("Key", new JObject{ new JProperty("$TREE","/Lead") })
                                })
                            })
                        }
                    },
                  { "Compatibility", 209 }
                };
            // A new object is built on every call, so callers can change it without affecting
            // later requests.
            return request;
        }

        #endregion
    }
}
