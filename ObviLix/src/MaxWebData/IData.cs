namespace ObviLix.MaxWebData {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="MaxWebData.IData")]
    public interface IData {

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileDelete", ReplyAction="http://tempuri.org/IData/EmailProfileDeleteResponse")]
        System.IO.Stream EmailProfileDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileDelete", ReplyAction="http://tempuri.org/IData/EmailProfileDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> EmailProfileDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileGetFieldInfo", ReplyAction="http://tempuri.org/IData/EmailProfileGetFieldInfoResponse")]
        System.IO.Stream EmailProfileGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileGetFieldInfo", ReplyAction="http://tempuri.org/IData/EmailProfileGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> EmailProfileGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileGetFieldOptions", ReplyAction="http://tempuri.org/IData/EmailProfileGetFieldOptionsResponse")]
        System.IO.Stream EmailProfileGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileGetFieldOptions", ReplyAction="http://tempuri.org/IData/EmailProfileGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> EmailProfileGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogCreate", ReplyAction="http://tempuri.org/IData/AuditLogCreateResponse")]
        System.IO.Stream AuditLogCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogCreate", ReplyAction="http://tempuri.org/IData/AuditLogCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AuditLogCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogRead", ReplyAction="http://tempuri.org/IData/AuditLogReadResponse")]
        System.IO.Stream AuditLogRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogRead", ReplyAction="http://tempuri.org/IData/AuditLogReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AuditLogReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogUpdate", ReplyAction="http://tempuri.org/IData/AuditLogUpdateResponse")]
        System.IO.Stream AuditLogUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogUpdate", ReplyAction="http://tempuri.org/IData/AuditLogUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AuditLogUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogDelete", ReplyAction="http://tempuri.org/IData/AuditLogDeleteResponse")]
        System.IO.Stream AuditLogDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogDelete", ReplyAction="http://tempuri.org/IData/AuditLogDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AuditLogDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogGetFieldInfo", ReplyAction="http://tempuri.org/IData/AuditLogGetFieldInfoResponse")]
        System.IO.Stream AuditLogGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogGetFieldInfo", ReplyAction="http://tempuri.org/IData/AuditLogGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AuditLogGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogGetFieldOptions", ReplyAction="http://tempuri.org/IData/AuditLogGetFieldOptionsResponse")]
        System.IO.Stream AuditLogGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AuditLogGetFieldOptions", ReplyAction="http://tempuri.org/IData/AuditLogGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AuditLogGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaCreate", ReplyAction="http://tempuri.org/IData/SchemaCreateResponse")]
        System.IO.Stream SchemaCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaCreate", ReplyAction="http://tempuri.org/IData/SchemaCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaRead", ReplyAction="http://tempuri.org/IData/SchemaReadResponse")]
        System.IO.Stream SchemaRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaRead", ReplyAction="http://tempuri.org/IData/SchemaReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaUpdate", ReplyAction="http://tempuri.org/IData/SchemaUpdateResponse")]
        System.IO.Stream SchemaUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaUpdate", ReplyAction="http://tempuri.org/IData/SchemaUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaDelete", ReplyAction="http://tempuri.org/IData/SchemaDeleteResponse")]
        System.IO.Stream SchemaDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaDelete", ReplyAction="http://tempuri.org/IData/SchemaDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaGetFieldInfo", ReplyAction="http://tempuri.org/IData/SchemaGetFieldInfoResponse")]
        System.IO.Stream SchemaGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaGetFieldInfo", ReplyAction="http://tempuri.org/IData/SchemaGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaGetFieldOptions", ReplyAction="http://tempuri.org/IData/SchemaGetFieldOptionsResponse")]
        System.IO.Stream SchemaGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaGetFieldOptions", ReplyAction="http://tempuri.org/IData/SchemaGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaCreateOrUpdate", ReplyAction="http://tempuri.org/IData/SchemaCreateOrUpdateResponse")]
        System.IO.Stream SchemaCreateOrUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaCreateOrUpdate", ReplyAction="http://tempuri.org/IData/SchemaCreateOrUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaCreateOrUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderCreate", ReplyAction="http://tempuri.org/IData/SchemaFolderCreateResponse")]
        System.IO.Stream SchemaFolderCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderCreate", ReplyAction="http://tempuri.org/IData/SchemaFolderCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderRead", ReplyAction="http://tempuri.org/IData/SchemaFolderReadResponse")]
        System.IO.Stream SchemaFolderRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderRead", ReplyAction="http://tempuri.org/IData/SchemaFolderReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderUpdate", ReplyAction="http://tempuri.org/IData/SchemaFolderUpdateResponse")]
        System.IO.Stream SchemaFolderUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderUpdate", ReplyAction="http://tempuri.org/IData/SchemaFolderUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderDelete", ReplyAction="http://tempuri.org/IData/SchemaFolderDeleteResponse")]
        System.IO.Stream SchemaFolderDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderDelete", ReplyAction="http://tempuri.org/IData/SchemaFolderDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderGetFieldInfo", ReplyAction="http://tempuri.org/IData/SchemaFolderGetFieldInfoResponse")]
        System.IO.Stream SchemaFolderGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderGetFieldInfo", ReplyAction="http://tempuri.org/IData/SchemaFolderGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderGetFieldOptions", ReplyAction="http://tempuri.org/IData/SchemaFolderGetFieldOptionsResponse")]
        System.IO.Stream SchemaFolderGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderGetFieldOptions", ReplyAction="http://tempuri.org/IData/SchemaFolderGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderCreateOrUpdate", ReplyAction="http://tempuri.org/IData/SchemaFolderCreateOrUpdateResponse")]
        System.IO.Stream SchemaFolderCreateOrUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/SchemaFolderCreateOrUpdate", ReplyAction="http://tempuri.org/IData/SchemaFolderCreateOrUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderCreateOrUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationRead", ReplyAction="http://tempuri.org/IData/ConfigurationReadResponse")]
        System.IO.Stream ConfigurationRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationRead", ReplyAction="http://tempuri.org/IData/ConfigurationReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ConfigurationReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationSave", ReplyAction="http://tempuri.org/IData/ConfigurationSaveResponse")]
        System.IO.Stream ConfigurationSave(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationSave", ReplyAction="http://tempuri.org/IData/ConfigurationSaveResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ConfigurationSaveAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationSettingGet", ReplyAction="http://tempuri.org/IData/ConfigurationSettingGetResponse")]
        System.IO.Stream ConfigurationSettingGet(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationSettingGet", ReplyAction="http://tempuri.org/IData/ConfigurationSettingGetResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ConfigurationSettingGetAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationSettingSet", ReplyAction="http://tempuri.org/IData/ConfigurationSettingSetResponse")]
        System.IO.Stream ConfigurationSettingSet(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ConfigurationSettingSet", ReplyAction="http://tempuri.org/IData/ConfigurationSettingSetResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ConfigurationSettingSetAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserCreate", ReplyAction="http://tempuri.org/IData/UserCreateResponse")]
        System.IO.Stream UserCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserCreate", ReplyAction="http://tempuri.org/IData/UserCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> UserCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserRead", ReplyAction="http://tempuri.org/IData/UserReadResponse")]
        System.IO.Stream UserRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserRead", ReplyAction="http://tempuri.org/IData/UserReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> UserReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserUpdate", ReplyAction="http://tempuri.org/IData/UserUpdateResponse")]
        System.IO.Stream UserUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserUpdate", ReplyAction="http://tempuri.org/IData/UserUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> UserUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserDelete", ReplyAction="http://tempuri.org/IData/UserDeleteResponse")]
        System.IO.Stream UserDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserDelete", ReplyAction="http://tempuri.org/IData/UserDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> UserDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserGetFieldInfo", ReplyAction="http://tempuri.org/IData/UserGetFieldInfoResponse")]
        System.IO.Stream UserGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserGetFieldInfo", ReplyAction="http://tempuri.org/IData/UserGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> UserGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserGetFieldOptions", ReplyAction="http://tempuri.org/IData/UserGetFieldOptionsResponse")]
        System.IO.Stream UserGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UserGetFieldOptions", ReplyAction="http://tempuri.org/IData/UserGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> UserGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupCreate", ReplyAction="http://tempuri.org/IData/NotificationSetupCreateResponse")]
        System.IO.Stream NotificationSetupCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupCreate", ReplyAction="http://tempuri.org/IData/NotificationSetupCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupRead", ReplyAction="http://tempuri.org/IData/NotificationSetupReadResponse")]
        System.IO.Stream NotificationSetupRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupRead", ReplyAction="http://tempuri.org/IData/NotificationSetupReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupUpdate", ReplyAction="http://tempuri.org/IData/NotificationSetupUpdateResponse")]
        System.IO.Stream NotificationSetupUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupUpdate", ReplyAction="http://tempuri.org/IData/NotificationSetupUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupDelete", ReplyAction="http://tempuri.org/IData/NotificationSetupDeleteResponse")]
        System.IO.Stream NotificationSetupDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupDelete", ReplyAction="http://tempuri.org/IData/NotificationSetupDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupGetFieldInfo", ReplyAction="http://tempuri.org/IData/NotificationSetupGetFieldInfoResponse")]
        System.IO.Stream NotificationSetupGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupGetFieldInfo", ReplyAction="http://tempuri.org/IData/NotificationSetupGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupGetFieldOptions", ReplyAction="http://tempuri.org/IData/NotificationSetupGetFieldOptionsResponse")]
        System.IO.Stream NotificationSetupGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationSetupGetFieldOptions", ReplyAction="http://tempuri.org/IData/NotificationSetupGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupCreate", ReplyAction="http://tempuri.org/IData/ProductSetupCreateResponse")]
        System.IO.Stream ProductSetupCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupCreate", ReplyAction="http://tempuri.org/IData/ProductSetupCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductSetupCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupRead", ReplyAction="http://tempuri.org/IData/ProductSetupReadResponse")]
        System.IO.Stream ProductSetupRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupRead", ReplyAction="http://tempuri.org/IData/ProductSetupReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductSetupReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupUpdate", ReplyAction="http://tempuri.org/IData/ProductSetupUpdateResponse")]
        System.IO.Stream ProductSetupUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupUpdate", ReplyAction="http://tempuri.org/IData/ProductSetupUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductSetupUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupDelete", ReplyAction="http://tempuri.org/IData/ProductSetupDeleteResponse")]
        System.IO.Stream ProductSetupDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupDelete", ReplyAction="http://tempuri.org/IData/ProductSetupDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductSetupDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupGetFieldInfo", ReplyAction="http://tempuri.org/IData/ProductSetupGetFieldInfoResponse")]
        System.IO.Stream ProductSetupGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupGetFieldInfo", ReplyAction="http://tempuri.org/IData/ProductSetupGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductSetupGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupGetFieldOptions", ReplyAction="http://tempuri.org/IData/ProductSetupGetFieldOptionsResponse")]
        System.IO.Stream ProductSetupGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductSetupGetFieldOptions", ReplyAction="http://tempuri.org/IData/ProductSetupGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductSetupGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductCreate", ReplyAction="http://tempuri.org/IData/ProductCreateResponse")]
        System.IO.Stream ProductCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductCreate", ReplyAction="http://tempuri.org/IData/ProductCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductRead", ReplyAction="http://tempuri.org/IData/ProductReadResponse")]
        System.IO.Stream ProductRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductRead", ReplyAction="http://tempuri.org/IData/ProductReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductUpdate", ReplyAction="http://tempuri.org/IData/ProductUpdateResponse")]
        System.IO.Stream ProductUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductUpdate", ReplyAction="http://tempuri.org/IData/ProductUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductDelete", ReplyAction="http://tempuri.org/IData/ProductDeleteResponse")]
        System.IO.Stream ProductDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductDelete", ReplyAction="http://tempuri.org/IData/ProductDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductGetFieldInfo", ReplyAction="http://tempuri.org/IData/ProductGetFieldInfoResponse")]
        System.IO.Stream ProductGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductGetFieldInfo", ReplyAction="http://tempuri.org/IData/ProductGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductGetFieldOptions", ReplyAction="http://tempuri.org/IData/ProductGetFieldOptionsResponse")]
        System.IO.Stream ProductGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ProductGetFieldOptions", ReplyAction="http://tempuri.org/IData/ProductGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ProductGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportCreate", ReplyAction="http://tempuri.org/IData/ImportCreateResponse")]
        System.IO.Stream ImportCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportCreate", ReplyAction="http://tempuri.org/IData/ImportCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ImportCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportRead", ReplyAction="http://tempuri.org/IData/ImportReadResponse")]
        System.IO.Stream ImportRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportRead", ReplyAction="http://tempuri.org/IData/ImportReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ImportReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportUpdate", ReplyAction="http://tempuri.org/IData/ImportUpdateResponse")]
        System.IO.Stream ImportUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportUpdate", ReplyAction="http://tempuri.org/IData/ImportUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ImportUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportDelete", ReplyAction="http://tempuri.org/IData/ImportDeleteResponse")]
        System.IO.Stream ImportDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportDelete", ReplyAction="http://tempuri.org/IData/ImportDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ImportDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportGetFieldInfo", ReplyAction="http://tempuri.org/IData/ImportGetFieldInfoResponse")]
        System.IO.Stream ImportGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportGetFieldInfo", ReplyAction="http://tempuri.org/IData/ImportGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ImportGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportGetFieldOptions", ReplyAction="http://tempuri.org/IData/ImportGetFieldOptionsResponse")]
        System.IO.Stream ImportGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/ImportGetFieldOptions", ReplyAction="http://tempuri.org/IData/ImportGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ImportGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AlertRead", ReplyAction="http://tempuri.org/IData/AlertReadResponse")]
        System.IO.Stream AlertRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AlertRead", ReplyAction="http://tempuri.org/IData/AlertReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AlertReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EventRead", ReplyAction="http://tempuri.org/IData/EventReadResponse")]
        System.IO.Stream EventRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EventRead", ReplyAction="http://tempuri.org/IData/EventReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> EventReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageCreate", ReplyAction="http://tempuri.org/IData/NotificationMessageCreateResponse")]
        System.IO.Stream NotificationMessageCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageCreate", ReplyAction="http://tempuri.org/IData/NotificationMessageCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageRead", ReplyAction="http://tempuri.org/IData/NotificationMessageReadResponse")]
        System.IO.Stream NotificationMessageRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageRead", ReplyAction="http://tempuri.org/IData/NotificationMessageReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageUpdate", ReplyAction="http://tempuri.org/IData/NotificationMessageUpdateResponse")]
        System.IO.Stream NotificationMessageUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageUpdate", ReplyAction="http://tempuri.org/IData/NotificationMessageUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageDelete", ReplyAction="http://tempuri.org/IData/NotificationMessageDeleteResponse")]
        System.IO.Stream NotificationMessageDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NotificationMessageDelete", ReplyAction="http://tempuri.org/IData/NotificationMessageDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AttachmentCreate", ReplyAction="http://tempuri.org/IData/AttachmentCreateResponse")]
        System.IO.Stream AttachmentCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AttachmentCreate", ReplyAction="http://tempuri.org/IData/AttachmentCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AttachmentCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadCreate", ReplyAction="http://tempuri.org/IData/LeadCreateResponse")]
        System.IO.Stream LeadCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadCreate", ReplyAction="http://tempuri.org/IData/LeadCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> LeadCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadRead", ReplyAction="http://tempuri.org/IData/LeadReadResponse")]
        System.IO.Stream LeadRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadRead", ReplyAction="http://tempuri.org/IData/LeadReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> LeadReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadUpdate", ReplyAction="http://tempuri.org/IData/LeadUpdateResponse")]
        System.IO.Stream LeadUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadUpdate", ReplyAction="http://tempuri.org/IData/LeadUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> LeadUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadDelete", ReplyAction="http://tempuri.org/IData/LeadDeleteResponse")]
        System.IO.Stream LeadDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadDelete", ReplyAction="http://tempuri.org/IData/LeadDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> LeadDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadGetFieldOptions", ReplyAction="http://tempuri.org/IData/LeadGetFieldOptionsResponse")]
        System.IO.Stream LeadGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/LeadGetFieldOptions", ReplyAction="http://tempuri.org/IData/LeadGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> LeadGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/PayloadExecute", ReplyAction="http://tempuri.org/IData/PayloadExecuteResponse")]
        System.IO.Stream PayloadExecute(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/PayloadExecute", ReplyAction="http://tempuri.org/IData/PayloadExecuteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> PayloadExecuteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/Authenticate", ReplyAction="http://tempuri.org/IData/AuthenticateResponse")]
        System.IO.Stream Authenticate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/Authenticate", ReplyAction="http://tempuri.org/IData/AuthenticateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AuthenticateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TokenValid", ReplyAction="http://tempuri.org/IData/TokenValidResponse")]
        System.IO.Stream TokenValid(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TokenValid", ReplyAction="http://tempuri.org/IData/TokenValidResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> TokenValidAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/GetSystemInfo", ReplyAction="http://tempuri.org/IData/GetSystemInfoResponse")]
        System.IO.Stream GetSystemInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/GetSystemInfo", ReplyAction="http://tempuri.org/IData/GetSystemInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetSystemInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/GetSessionInfo", ReplyAction="http://tempuri.org/IData/GetSessionInfoResponse")]
        System.IO.Stream GetSessionInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/GetSessionInfo", ReplyAction="http://tempuri.org/IData/GetSessionInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetSessionInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/GetVersionInfo", ReplyAction="http://tempuri.org/IData/GetVersionInfoResponse")]
        System.IO.Stream GetVersionInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/GetVersionInfo", ReplyAction="http://tempuri.org/IData/GetVersionInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetVersionInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CheckCompatibility", ReplyAction="http://tempuri.org/IData/CheckCompatibilityResponse")]
        CheckCompatibilityResponse CheckCompatibility(CheckCompatibilityRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CheckCompatibility", ReplyAction="http://tempuri.org/IData/CheckCompatibilityResponse")]
        System.Threading.Tasks.Task<CheckCompatibilityResponse> CheckCompatibilityAsync(CheckCompatibilityRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DatabaseTemplateImport", ReplyAction="http://tempuri.org/IData/DatabaseTemplateImportResponse")]
        ImportResults DatabaseTemplateImport(string token, string[] ImportFileNames, byte[][] ImportFilesData);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DatabaseTemplateImport", ReplyAction="http://tempuri.org/IData/DatabaseTemplateImportResponse")]
        System.Threading.Tasks.Task<ImportResults> DatabaseTemplateImportAsync(string token, string[] ImportFileNames, byte[][] ImportFilesData);

        [OperationContractAttribute(Action="http://tempuri.org/IData/Create", ReplyAction="http://tempuri.org/IData/CreateResponse")]
        System.IO.Stream Create(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/Create", ReplyAction="http://tempuri.org/IData/CreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CreateAsync(System.IO.Stream request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IData/Read", ReplyAction="http://tempuri.org/IData/ReadResponse")]
        System.IO.Stream Read(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/Read", ReplyAction="http://tempuri.org/IData/ReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ReadAsync(System.IO.Stream request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IData/Update", ReplyAction="http://tempuri.org/IData/UpdateResponse")]
        System.IO.Stream Update(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/Update", ReplyAction="http://tempuri.org/IData/UpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> UpdateAsync(System.IO.Stream request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IData/Delete", ReplyAction="http://tempuri.org/IData/DeleteResponse")]
        System.IO.Stream Delete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/Delete", ReplyAction="http://tempuri.org/IData/DeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DeleteAsync(System.IO.Stream request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsCreate", ReplyAction="http://tempuri.org/IData/FieldOptionsCreateResponse")]
        System.IO.Stream FieldOptionsCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsCreate", ReplyAction="http://tempuri.org/IData/FieldOptionsCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsRead", ReplyAction="http://tempuri.org/IData/FieldOptionsReadResponse")]
        System.IO.Stream FieldOptionsRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsRead", ReplyAction="http://tempuri.org/IData/FieldOptionsReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsReadAsync(System.IO.Stream request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsUpdate", ReplyAction="http://tempuri.org/IData/FieldOptionsUpdateResponse")]
        System.IO.Stream FieldOptionsUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsUpdate", ReplyAction="http://tempuri.org/IData/FieldOptionsUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsDelete", ReplyAction="http://tempuri.org/IData/FieldOptionsDeleteResponse")]
        System.IO.Stream FieldOptionsDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FieldOptionsDelete", ReplyAction="http://tempuri.org/IData/FieldOptionsDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryCreate", ReplyAction="http://tempuri.org/IData/AbEntryCreateResponse")]
        System.IO.Stream AbEntryCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryCreate", ReplyAction="http://tempuri.org/IData/AbEntryCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AbEntryCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryRead", ReplyAction="http://tempuri.org/IData/AbEntryReadResponse")]
        System.IO.Stream AbEntryRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryRead", ReplyAction="http://tempuri.org/IData/AbEntryReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AbEntryReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryUpdate", ReplyAction="http://tempuri.org/IData/AbEntryUpdateResponse")]
        System.IO.Stream AbEntryUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryUpdate", ReplyAction="http://tempuri.org/IData/AbEntryUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AbEntryUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryDelete", ReplyAction="http://tempuri.org/IData/AbEntryDeleteResponse")]
        System.IO.Stream AbEntryDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryDelete", ReplyAction="http://tempuri.org/IData/AbEntryDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AbEntryDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryGetFieldInfo", ReplyAction="http://tempuri.org/IData/AbEntryGetFieldInfoResponse")]
        System.IO.Stream AbEntryGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryGetFieldInfo", ReplyAction="http://tempuri.org/IData/AbEntryGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AbEntryGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryGetFieldOptions", ReplyAction="http://tempuri.org/IData/AbEntryGetFieldOptionsResponse")]
        System.IO.Stream AbEntryGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AbEntryGetFieldOptions", ReplyAction="http://tempuri.org/IData/AbEntryGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AbEntryGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressCreate", ReplyAction="http://tempuri.org/IData/AddressCreateResponse")]
        System.IO.Stream AddressCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressCreate", ReplyAction="http://tempuri.org/IData/AddressCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AddressCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressRead", ReplyAction="http://tempuri.org/IData/AddressReadResponse")]
        System.IO.Stream AddressRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressRead", ReplyAction="http://tempuri.org/IData/AddressReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AddressReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressUpdate", ReplyAction="http://tempuri.org/IData/AddressUpdateResponse")]
        System.IO.Stream AddressUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressUpdate", ReplyAction="http://tempuri.org/IData/AddressUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AddressUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressDelete", ReplyAction="http://tempuri.org/IData/AddressDeleteResponse")]
        System.IO.Stream AddressDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressDelete", ReplyAction="http://tempuri.org/IData/AddressDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AddressDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressGetFieldInfo", ReplyAction="http://tempuri.org/IData/AddressGetFieldInfoResponse")]
        System.IO.Stream AddressGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressGetFieldInfo", ReplyAction="http://tempuri.org/IData/AddressGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AddressGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressGetFieldOptions", ReplyAction="http://tempuri.org/IData/AddressGetFieldOptionsResponse")]
        System.IO.Stream AddressGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AddressGetFieldOptions", ReplyAction="http://tempuri.org/IData/AddressGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AddressGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteCreate", ReplyAction="http://tempuri.org/IData/NoteCreateResponse")]
        System.IO.Stream NoteCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteCreate", ReplyAction="http://tempuri.org/IData/NoteCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NoteCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteRead", ReplyAction="http://tempuri.org/IData/NoteReadResponse")]
        System.IO.Stream NoteRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteRead", ReplyAction="http://tempuri.org/IData/NoteReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NoteReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteUpdate", ReplyAction="http://tempuri.org/IData/NoteUpdateResponse")]
        System.IO.Stream NoteUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteUpdate", ReplyAction="http://tempuri.org/IData/NoteUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NoteUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteDelete", ReplyAction="http://tempuri.org/IData/NoteDeleteResponse")]
        System.IO.Stream NoteDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteDelete", ReplyAction="http://tempuri.org/IData/NoteDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NoteDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteGetFieldInfo", ReplyAction="http://tempuri.org/IData/NoteGetFieldInfoResponse")]
        System.IO.Stream NoteGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteGetFieldInfo", ReplyAction="http://tempuri.org/IData/NoteGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NoteGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteGetFieldOptions", ReplyAction="http://tempuri.org/IData/NoteGetFieldOptionsResponse")]
        System.IO.Stream NoteGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteGetFieldOptions", ReplyAction="http://tempuri.org/IData/NoteGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NoteGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteCopy", ReplyAction="http://tempuri.org/IData/NoteCopyResponse")]
        System.IO.Stream NoteCopy(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/NoteCopy", ReplyAction="http://tempuri.org/IData/NoteCopyResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> NoteCopyAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentCreate", ReplyAction="http://tempuri.org/IData/DocumentCreateResponse")]
        System.IO.Stream DocumentCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentCreate", ReplyAction="http://tempuri.org/IData/DocumentCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentRead", ReplyAction="http://tempuri.org/IData/DocumentReadResponse")]
        System.IO.Stream DocumentRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentRead", ReplyAction="http://tempuri.org/IData/DocumentReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentDownload", ReplyAction="http://tempuri.org/IData/DocumentDownloadResponse")]
        System.IO.Stream DocumentDownload(string key);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentDownload", ReplyAction="http://tempuri.org/IData/DocumentDownloadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentDownloadAsync(string key);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentUpdate", ReplyAction="http://tempuri.org/IData/DocumentUpdateResponse")]
        System.IO.Stream DocumentUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentUpdate", ReplyAction="http://tempuri.org/IData/DocumentUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentDelete", ReplyAction="http://tempuri.org/IData/DocumentDeleteResponse")]
        System.IO.Stream DocumentDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentDelete", ReplyAction="http://tempuri.org/IData/DocumentDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentGetFieldInfo", ReplyAction="http://tempuri.org/IData/DocumentGetFieldInfoResponse")]
        System.IO.Stream DocumentGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentGetFieldInfo", ReplyAction="http://tempuri.org/IData/DocumentGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentGetFieldOptions", ReplyAction="http://tempuri.org/IData/DocumentGetFieldOptionsResponse")]
        System.IO.Stream DocumentGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentGetFieldOptions", ReplyAction="http://tempuri.org/IData/DocumentGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UploadFile", ReplyAction="http://tempuri.org/IData/UploadFileResponse")]
        bool UploadFile(string token, string key, string fileName, System.IO.MemoryStream fileContents);

        [OperationContractAttribute(Action="http://tempuri.org/IData/UploadFile", ReplyAction="http://tempuri.org/IData/UploadFileResponse")]
        System.Threading.Tasks.Task<bool> UploadFileAsync(string token, string key, string fileName, System.IO.MemoryStream fileContents);

        [OperationContractAttribute(Action="http://tempuri.org/IData/BinaryUpload", ReplyAction="http://tempuri.org/IData/BinaryUploadResponse")]
        System.IO.Stream BinaryUpload(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/BinaryUpload", ReplyAction="http://tempuri.org/IData/BinaryUploadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> BinaryUploadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentCopy", ReplyAction="http://tempuri.org/IData/DocumentCopyResponse")]
        System.IO.Stream DocumentCopy(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/DocumentCopy", ReplyAction="http://tempuri.org/IData/DocumentCopyResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> DocumentCopyAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityCreate", ReplyAction="http://tempuri.org/IData/OpportunityCreateResponse")]
        System.IO.Stream OpportunityCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityCreate", ReplyAction="http://tempuri.org/IData/OpportunityCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> OpportunityCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityRead", ReplyAction="http://tempuri.org/IData/OpportunityReadResponse")]
        System.IO.Stream OpportunityRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityRead", ReplyAction="http://tempuri.org/IData/OpportunityReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> OpportunityReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityUpdate", ReplyAction="http://tempuri.org/IData/OpportunityUpdateResponse")]
        System.IO.Stream OpportunityUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityUpdate", ReplyAction="http://tempuri.org/IData/OpportunityUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> OpportunityUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityDelete", ReplyAction="http://tempuri.org/IData/OpportunityDeleteResponse")]
        System.IO.Stream OpportunityDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityDelete", ReplyAction="http://tempuri.org/IData/OpportunityDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> OpportunityDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityGetFieldInfo", ReplyAction="http://tempuri.org/IData/OpportunityGetFieldInfoResponse")]
        System.IO.Stream OpportunityGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityGetFieldInfo", ReplyAction="http://tempuri.org/IData/OpportunityGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> OpportunityGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityGetFieldOptions", ReplyAction="http://tempuri.org/IData/OpportunityGetFieldOptionsResponse")]
        System.IO.Stream OpportunityGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/OpportunityGetFieldOptions", ReplyAction="http://tempuri.org/IData/OpportunityGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> OpportunityGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseCreate", ReplyAction="http://tempuri.org/IData/CaseCreateResponse")]
        System.IO.Stream CaseCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseCreate", ReplyAction="http://tempuri.org/IData/CaseCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CaseCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseRead", ReplyAction="http://tempuri.org/IData/CaseReadResponse")]
        System.IO.Stream CaseRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseRead", ReplyAction="http://tempuri.org/IData/CaseReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CaseReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseUpdate", ReplyAction="http://tempuri.org/IData/CaseUpdateResponse")]
        System.IO.Stream CaseUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseUpdate", ReplyAction="http://tempuri.org/IData/CaseUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CaseUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseDelete", ReplyAction="http://tempuri.org/IData/CaseDeleteResponse")]
        System.IO.Stream CaseDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseDelete", ReplyAction="http://tempuri.org/IData/CaseDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CaseDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseGetFieldInfo", ReplyAction="http://tempuri.org/IData/CaseGetFieldInfoResponse")]
        System.IO.Stream CaseGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseGetFieldInfo", ReplyAction="http://tempuri.org/IData/CaseGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CaseGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseGetFieldOptions", ReplyAction="http://tempuri.org/IData/CaseGetFieldOptionsResponse")]
        System.IO.Stream CaseGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CaseGetFieldOptions", ReplyAction="http://tempuri.org/IData/CaseGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CaseGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentCreate", ReplyAction="http://tempuri.org/IData/AppointmentCreateResponse")]
        System.IO.Stream AppointmentCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentCreate", ReplyAction="http://tempuri.org/IData/AppointmentCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AppointmentCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentRead", ReplyAction="http://tempuri.org/IData/AppointmentReadResponse")]
        System.IO.Stream AppointmentRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentRead", ReplyAction="http://tempuri.org/IData/AppointmentReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AppointmentReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentUpdate", ReplyAction="http://tempuri.org/IData/AppointmentUpdateResponse")]
        System.IO.Stream AppointmentUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentUpdate", ReplyAction="http://tempuri.org/IData/AppointmentUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AppointmentUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentDelete", ReplyAction="http://tempuri.org/IData/AppointmentDeleteResponse")]
        System.IO.Stream AppointmentDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentDelete", ReplyAction="http://tempuri.org/IData/AppointmentDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AppointmentDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentGetFieldInfo", ReplyAction="http://tempuri.org/IData/AppointmentGetFieldInfoResponse")]
        System.IO.Stream AppointmentGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentGetFieldInfo", ReplyAction="http://tempuri.org/IData/AppointmentGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AppointmentGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentGetFieldOptions", ReplyAction="http://tempuri.org/IData/AppointmentGetFieldOptionsResponse")]
        System.IO.Stream AppointmentGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/AppointmentGetFieldOptions", ReplyAction="http://tempuri.org/IData/AppointmentGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> AppointmentGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FreeTimeRead", ReplyAction="http://tempuri.org/IData/FreeTimeReadResponse")]
        System.IO.Stream FreeTimeRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FreeTimeRead", ReplyAction="http://tempuri.org/IData/FreeTimeReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FreeTimeReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FreeTimeGetFieldInfo", ReplyAction="http://tempuri.org/IData/FreeTimeGetFieldInfoResponse")]
        System.IO.Stream FreeTimeGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FreeTimeGetFieldInfo", ReplyAction="http://tempuri.org/IData/FreeTimeGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FreeTimeGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FreeTimeGetFieldOptions", ReplyAction="http://tempuri.org/IData/FreeTimeGetFieldOptionsResponse")]
        System.IO.Stream FreeTimeGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/FreeTimeGetFieldOptions", ReplyAction="http://tempuri.org/IData/FreeTimeGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FreeTimeGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskCreate", ReplyAction="http://tempuri.org/IData/TaskCreateResponse")]
        System.IO.Stream TaskCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskCreate", ReplyAction="http://tempuri.org/IData/TaskCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> TaskCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskRead", ReplyAction="http://tempuri.org/IData/TaskReadResponse")]
        System.IO.Stream TaskRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskRead", ReplyAction="http://tempuri.org/IData/TaskReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> TaskReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskUpdate", ReplyAction="http://tempuri.org/IData/TaskUpdateResponse")]
        System.IO.Stream TaskUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskUpdate", ReplyAction="http://tempuri.org/IData/TaskUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> TaskUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskDelete", ReplyAction="http://tempuri.org/IData/TaskDeleteResponse")]
        System.IO.Stream TaskDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskDelete", ReplyAction="http://tempuri.org/IData/TaskDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> TaskDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskGetFieldInfo", ReplyAction="http://tempuri.org/IData/TaskGetFieldInfoResponse")]
        System.IO.Stream TaskGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskGetFieldInfo", ReplyAction="http://tempuri.org/IData/TaskGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> TaskGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskGetFieldOptions", ReplyAction="http://tempuri.org/IData/TaskGetFieldOptionsResponse")]
        System.IO.Stream TaskGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/TaskGetFieldOptions", ReplyAction="http://tempuri.org/IData/TaskGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> TaskGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomCreate", ReplyAction="http://tempuri.org/IData/CustomCreateResponse")]
        System.IO.Stream CustomCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomCreate", ReplyAction="http://tempuri.org/IData/CustomCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomRead", ReplyAction="http://tempuri.org/IData/CustomReadResponse")]
        System.IO.Stream CustomRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomRead", ReplyAction="http://tempuri.org/IData/CustomReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomUpdate", ReplyAction="http://tempuri.org/IData/CustomUpdateResponse")]
        System.IO.Stream CustomUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomUpdate", ReplyAction="http://tempuri.org/IData/CustomUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomDelete", ReplyAction="http://tempuri.org/IData/CustomDeleteResponse")]
        System.IO.Stream CustomDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomDelete", ReplyAction="http://tempuri.org/IData/CustomDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomGetFieldInfo", ReplyAction="http://tempuri.org/IData/CustomGetFieldInfoResponse")]
        System.IO.Stream CustomGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomGetFieldInfo", ReplyAction="http://tempuri.org/IData/CustomGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomGetFieldOptions", ReplyAction="http://tempuri.org/IData/CustomGetFieldOptionsResponse")]
        System.IO.Stream CustomGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomGetFieldOptions", ReplyAction="http://tempuri.org/IData/CustomGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildCreate", ReplyAction="http://tempuri.org/IData/CustomChildCreateResponse")]
        System.IO.Stream CustomChildCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildCreate", ReplyAction="http://tempuri.org/IData/CustomChildCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomChildCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildRead", ReplyAction="http://tempuri.org/IData/CustomChildReadResponse")]
        System.IO.Stream CustomChildRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildRead", ReplyAction="http://tempuri.org/IData/CustomChildReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomChildReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildUpdate", ReplyAction="http://tempuri.org/IData/CustomChildUpdateResponse")]
        System.IO.Stream CustomChildUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildUpdate", ReplyAction="http://tempuri.org/IData/CustomChildUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomChildUpdateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildDelete", ReplyAction="http://tempuri.org/IData/CustomChildDeleteResponse")]
        System.IO.Stream CustomChildDelete(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildDelete", ReplyAction="http://tempuri.org/IData/CustomChildDeleteResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomChildDeleteAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildGetFieldInfo", ReplyAction="http://tempuri.org/IData/CustomChildGetFieldInfoResponse")]
        System.IO.Stream CustomChildGetFieldInfo(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildGetFieldInfo", ReplyAction="http://tempuri.org/IData/CustomChildGetFieldInfoResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomChildGetFieldInfoAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildGetFieldOptions", ReplyAction="http://tempuri.org/IData/CustomChildGetFieldOptionsResponse")]
        System.IO.Stream CustomChildGetFieldOptions(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/CustomChildGetFieldOptions", ReplyAction="http://tempuri.org/IData/CustomChildGetFieldOptionsResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> CustomChildGetFieldOptionsAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileCreate", ReplyAction="http://tempuri.org/IData/EmailProfileCreateResponse")]
        System.IO.Stream EmailProfileCreate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileCreate", ReplyAction="http://tempuri.org/IData/EmailProfileCreateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> EmailProfileCreateAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileRead", ReplyAction="http://tempuri.org/IData/EmailProfileReadResponse")]
        System.IO.Stream EmailProfileRead(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileRead", ReplyAction="http://tempuri.org/IData/EmailProfileReadResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> EmailProfileReadAsync(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileUpdate", ReplyAction="http://tempuri.org/IData/EmailProfileUpdateResponse")]
        System.IO.Stream EmailProfileUpdate(System.IO.Stream request);

        [OperationContractAttribute(Action="http://tempuri.org/IData/EmailProfileUpdate", ReplyAction="http://tempuri.org/IData/EmailProfileUpdateResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> EmailProfileUpdateAsync(System.IO.Stream request);
    }
}
