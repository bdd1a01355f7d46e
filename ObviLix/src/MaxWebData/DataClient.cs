namespace ObviLix.MaxWebData {
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DataClient : System.ServiceModel.ClientBase<ObviLix.MaxWebData.IData>, ObviLix.MaxWebData.IData {
        
        public DataClient() {
        }
        
        public DataClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.IO.Stream EmailProfileDelete(System.IO.Stream request) {
            return base.Channel.EmailProfileDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> EmailProfileDeleteAsync(System.IO.Stream request) {
            return base.Channel.EmailProfileDeleteAsync(request);
        }
        
        public System.IO.Stream EmailProfileGetFieldInfo(System.IO.Stream request) {
            return base.Channel.EmailProfileGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> EmailProfileGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.EmailProfileGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream EmailProfileGetFieldOptions(System.IO.Stream request) {
            return base.Channel.EmailProfileGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> EmailProfileGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.EmailProfileGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream AuditLogCreate(System.IO.Stream request) {
            return base.Channel.AuditLogCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AuditLogCreateAsync(System.IO.Stream request) {
            return base.Channel.AuditLogCreateAsync(request);
        }
        
        public System.IO.Stream AuditLogRead(System.IO.Stream request) {
            return base.Channel.AuditLogRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AuditLogReadAsync(System.IO.Stream request) {
            return base.Channel.AuditLogReadAsync(request);
        }
        
        public System.IO.Stream AuditLogUpdate(System.IO.Stream request) {
            return base.Channel.AuditLogUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AuditLogUpdateAsync(System.IO.Stream request) {
            return base.Channel.AuditLogUpdateAsync(request);
        }
        
        public System.IO.Stream AuditLogDelete(System.IO.Stream request) {
            return base.Channel.AuditLogDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AuditLogDeleteAsync(System.IO.Stream request) {
            return base.Channel.AuditLogDeleteAsync(request);
        }
        
        public System.IO.Stream AuditLogGetFieldInfo(System.IO.Stream request) {
            return base.Channel.AuditLogGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AuditLogGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.AuditLogGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream AuditLogGetFieldOptions(System.IO.Stream request) {
            return base.Channel.AuditLogGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AuditLogGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.AuditLogGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream SchemaCreate(System.IO.Stream request) {
            return base.Channel.SchemaCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaCreateAsync(System.IO.Stream request) {
            return base.Channel.SchemaCreateAsync(request);
        }
        
        public System.IO.Stream SchemaRead(System.IO.Stream request) {
            return base.Channel.SchemaRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaReadAsync(System.IO.Stream request) {
            return base.Channel.SchemaReadAsync(request);
        }
        
        public System.IO.Stream SchemaUpdate(System.IO.Stream request) {
            return base.Channel.SchemaUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaUpdateAsync(System.IO.Stream request) {
            return base.Channel.SchemaUpdateAsync(request);
        }
        
        public System.IO.Stream SchemaDelete(System.IO.Stream request) {
            return base.Channel.SchemaDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaDeleteAsync(System.IO.Stream request) {
            return base.Channel.SchemaDeleteAsync(request);
        }
        
        public System.IO.Stream SchemaGetFieldInfo(System.IO.Stream request) {
            return base.Channel.SchemaGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.SchemaGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream SchemaGetFieldOptions(System.IO.Stream request) {
            return base.Channel.SchemaGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.SchemaGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream SchemaCreateOrUpdate(System.IO.Stream request) {
            return base.Channel.SchemaCreateOrUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaCreateOrUpdateAsync(System.IO.Stream request) {
            return base.Channel.SchemaCreateOrUpdateAsync(request);
        }
        
        public System.IO.Stream SchemaFolderCreate(System.IO.Stream request) {
            return base.Channel.SchemaFolderCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderCreateAsync(System.IO.Stream request) {
            return base.Channel.SchemaFolderCreateAsync(request);
        }
        
        public System.IO.Stream SchemaFolderRead(System.IO.Stream request) {
            return base.Channel.SchemaFolderRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderReadAsync(System.IO.Stream request) {
            return base.Channel.SchemaFolderReadAsync(request);
        }
        
        public System.IO.Stream SchemaFolderUpdate(System.IO.Stream request) {
            return base.Channel.SchemaFolderUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderUpdateAsync(System.IO.Stream request) {
            return base.Channel.SchemaFolderUpdateAsync(request);
        }
        
        public System.IO.Stream SchemaFolderDelete(System.IO.Stream request) {
            return base.Channel.SchemaFolderDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderDeleteAsync(System.IO.Stream request) {
            return base.Channel.SchemaFolderDeleteAsync(request);
        }
        
        public System.IO.Stream SchemaFolderGetFieldInfo(System.IO.Stream request) {
            return base.Channel.SchemaFolderGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.SchemaFolderGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream SchemaFolderGetFieldOptions(System.IO.Stream request) {
            return base.Channel.SchemaFolderGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.SchemaFolderGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream SchemaFolderCreateOrUpdate(System.IO.Stream request) {
            return base.Channel.SchemaFolderCreateOrUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> SchemaFolderCreateOrUpdateAsync(System.IO.Stream request) {
            return base.Channel.SchemaFolderCreateOrUpdateAsync(request);
        }
        
        public System.IO.Stream ConfigurationRead(System.IO.Stream request) {
            return base.Channel.ConfigurationRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ConfigurationReadAsync(System.IO.Stream request) {
            return base.Channel.ConfigurationReadAsync(request);
        }
        
        public System.IO.Stream ConfigurationSave(System.IO.Stream request) {
            return base.Channel.ConfigurationSave(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ConfigurationSaveAsync(System.IO.Stream request) {
            return base.Channel.ConfigurationSaveAsync(request);
        }
        
        public System.IO.Stream ConfigurationSettingGet(System.IO.Stream request) {
            return base.Channel.ConfigurationSettingGet(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ConfigurationSettingGetAsync(System.IO.Stream request) {
            return base.Channel.ConfigurationSettingGetAsync(request);
        }
        
        public System.IO.Stream ConfigurationSettingSet(System.IO.Stream request) {
            return base.Channel.ConfigurationSettingSet(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ConfigurationSettingSetAsync(System.IO.Stream request) {
            return base.Channel.ConfigurationSettingSetAsync(request);
        }
        
        public System.IO.Stream UserCreate(System.IO.Stream request) {
            return base.Channel.UserCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> UserCreateAsync(System.IO.Stream request) {
            return base.Channel.UserCreateAsync(request);
        }
        
        public System.IO.Stream UserRead(System.IO.Stream request) {
            return base.Channel.UserRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> UserReadAsync(System.IO.Stream request) {
            return base.Channel.UserReadAsync(request);
        }
        
        public System.IO.Stream UserUpdate(System.IO.Stream request) {
            return base.Channel.UserUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> UserUpdateAsync(System.IO.Stream request) {
            return base.Channel.UserUpdateAsync(request);
        }
        
        public System.IO.Stream UserDelete(System.IO.Stream request) {
            return base.Channel.UserDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> UserDeleteAsync(System.IO.Stream request) {
            return base.Channel.UserDeleteAsync(request);
        }
        
        public System.IO.Stream UserGetFieldInfo(System.IO.Stream request) {
            return base.Channel.UserGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> UserGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.UserGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream UserGetFieldOptions(System.IO.Stream request) {
            return base.Channel.UserGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> UserGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.UserGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream NotificationSetupCreate(System.IO.Stream request) {
            return base.Channel.NotificationSetupCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupCreateAsync(System.IO.Stream request) {
            return base.Channel.NotificationSetupCreateAsync(request);
        }
        
        public System.IO.Stream NotificationSetupRead(System.IO.Stream request) {
            return base.Channel.NotificationSetupRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupReadAsync(System.IO.Stream request) {
            return base.Channel.NotificationSetupReadAsync(request);
        }
        
        public System.IO.Stream NotificationSetupUpdate(System.IO.Stream request) {
            return base.Channel.NotificationSetupUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupUpdateAsync(System.IO.Stream request) {
            return base.Channel.NotificationSetupUpdateAsync(request);
        }
        
        public System.IO.Stream NotificationSetupDelete(System.IO.Stream request) {
            return base.Channel.NotificationSetupDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupDeleteAsync(System.IO.Stream request) {
            return base.Channel.NotificationSetupDeleteAsync(request);
        }
        
        public System.IO.Stream NotificationSetupGetFieldInfo(System.IO.Stream request) {
            return base.Channel.NotificationSetupGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.NotificationSetupGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream NotificationSetupGetFieldOptions(System.IO.Stream request) {
            return base.Channel.NotificationSetupGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationSetupGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.NotificationSetupGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream ProductSetupCreate(System.IO.Stream request) {
            return base.Channel.ProductSetupCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductSetupCreateAsync(System.IO.Stream request) {
            return base.Channel.ProductSetupCreateAsync(request);
        }
        
        public System.IO.Stream ProductSetupRead(System.IO.Stream request) {
            return base.Channel.ProductSetupRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductSetupReadAsync(System.IO.Stream request) {
            return base.Channel.ProductSetupReadAsync(request);
        }
        
        public System.IO.Stream ProductSetupUpdate(System.IO.Stream request) {
            return base.Channel.ProductSetupUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductSetupUpdateAsync(System.IO.Stream request) {
            return base.Channel.ProductSetupUpdateAsync(request);
        }
        
        public System.IO.Stream ProductSetupDelete(System.IO.Stream request) {
            return base.Channel.ProductSetupDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductSetupDeleteAsync(System.IO.Stream request) {
            return base.Channel.ProductSetupDeleteAsync(request);
        }
        
        public System.IO.Stream ProductSetupGetFieldInfo(System.IO.Stream request) {
            return base.Channel.ProductSetupGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductSetupGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.ProductSetupGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream ProductSetupGetFieldOptions(System.IO.Stream request) {
            return base.Channel.ProductSetupGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductSetupGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.ProductSetupGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream ProductCreate(System.IO.Stream request) {
            return base.Channel.ProductCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductCreateAsync(System.IO.Stream request) {
            return base.Channel.ProductCreateAsync(request);
        }
        
        public System.IO.Stream ProductRead(System.IO.Stream request) {
            return base.Channel.ProductRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductReadAsync(System.IO.Stream request) {
            return base.Channel.ProductReadAsync(request);
        }
        
        public System.IO.Stream ProductUpdate(System.IO.Stream request) {
            return base.Channel.ProductUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductUpdateAsync(System.IO.Stream request) {
            return base.Channel.ProductUpdateAsync(request);
        }
        
        public System.IO.Stream ProductDelete(System.IO.Stream request) {
            return base.Channel.ProductDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductDeleteAsync(System.IO.Stream request) {
            return base.Channel.ProductDeleteAsync(request);
        }
        
        public System.IO.Stream ProductGetFieldInfo(System.IO.Stream request) {
            return base.Channel.ProductGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.ProductGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream ProductGetFieldOptions(System.IO.Stream request) {
            return base.Channel.ProductGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ProductGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.ProductGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream ImportCreate(System.IO.Stream request) {
            return base.Channel.ImportCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ImportCreateAsync(System.IO.Stream request) {
            return base.Channel.ImportCreateAsync(request);
        }
        
        public System.IO.Stream ImportRead(System.IO.Stream request) {
            return base.Channel.ImportRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ImportReadAsync(System.IO.Stream request) {
            return base.Channel.ImportReadAsync(request);
        }
        
        public System.IO.Stream ImportUpdate(System.IO.Stream request) {
            return base.Channel.ImportUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ImportUpdateAsync(System.IO.Stream request) {
            return base.Channel.ImportUpdateAsync(request);
        }
        
        public System.IO.Stream ImportDelete(System.IO.Stream request) {
            return base.Channel.ImportDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ImportDeleteAsync(System.IO.Stream request) {
            return base.Channel.ImportDeleteAsync(request);
        }
        
        public System.IO.Stream ImportGetFieldInfo(System.IO.Stream request) {
            return base.Channel.ImportGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ImportGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.ImportGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream ImportGetFieldOptions(System.IO.Stream request) {
            return base.Channel.ImportGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ImportGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.ImportGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream AlertRead(System.IO.Stream request) {
            return base.Channel.AlertRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AlertReadAsync(System.IO.Stream request) {
            return base.Channel.AlertReadAsync(request);
        }
        
        public System.IO.Stream EventRead(System.IO.Stream request) {
            return base.Channel.EventRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> EventReadAsync(System.IO.Stream request) {
            return base.Channel.EventReadAsync(request);
        }
        
        public System.IO.Stream NotificationMessageCreate(System.IO.Stream request) {
            return base.Channel.NotificationMessageCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageCreateAsync(System.IO.Stream request) {
            return base.Channel.NotificationMessageCreateAsync(request);
        }
        
        public System.IO.Stream NotificationMessageRead(System.IO.Stream request) {
            return base.Channel.NotificationMessageRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageReadAsync(System.IO.Stream request) {
            return base.Channel.NotificationMessageReadAsync(request);
        }
        
        public System.IO.Stream NotificationMessageUpdate(System.IO.Stream request) {
            return base.Channel.NotificationMessageUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageUpdateAsync(System.IO.Stream request) {
            return base.Channel.NotificationMessageUpdateAsync(request);
        }
        
        public System.IO.Stream NotificationMessageDelete(System.IO.Stream request) {
            return base.Channel.NotificationMessageDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NotificationMessageDeleteAsync(System.IO.Stream request) {
            return base.Channel.NotificationMessageDeleteAsync(request);
        }
        
        public System.IO.Stream AttachmentCreate(System.IO.Stream request) {
            return base.Channel.AttachmentCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AttachmentCreateAsync(System.IO.Stream request) {
            return base.Channel.AttachmentCreateAsync(request);
        }
        
        public System.IO.Stream LeadCreate(System.IO.Stream request) {
            return base.Channel.LeadCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> LeadCreateAsync(System.IO.Stream request) {
            return base.Channel.LeadCreateAsync(request);
        }
        
        public System.IO.Stream LeadRead(System.IO.Stream request) {
            return base.Channel.LeadRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> LeadReadAsync(System.IO.Stream request) {
            return base.Channel.LeadReadAsync(request);
        }
        
        public System.IO.Stream LeadUpdate(System.IO.Stream request) {
            return base.Channel.LeadUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> LeadUpdateAsync(System.IO.Stream request) {
            return base.Channel.LeadUpdateAsync(request);
        }
        
        public System.IO.Stream LeadDelete(System.IO.Stream request) {
            return base.Channel.LeadDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> LeadDeleteAsync(System.IO.Stream request) {
            return base.Channel.LeadDeleteAsync(request);
        }
        
        public System.IO.Stream LeadGetFieldOptions(System.IO.Stream request) {
            return base.Channel.LeadGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> LeadGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.LeadGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream PayloadExecute(System.IO.Stream request) {
            return base.Channel.PayloadExecute(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> PayloadExecuteAsync(System.IO.Stream request) {
            return base.Channel.PayloadExecuteAsync(request);
        }
        
        public System.IO.Stream Authenticate(System.IO.Stream request) {
            return base.Channel.Authenticate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AuthenticateAsync(System.IO.Stream request) {
            return base.Channel.AuthenticateAsync(request);
        }
        
        public System.IO.Stream TokenValid(System.IO.Stream request) {
            return base.Channel.TokenValid(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> TokenValidAsync(System.IO.Stream request) {
            return base.Channel.TokenValidAsync(request);
        }
        
        public System.IO.Stream GetSystemInfo(System.IO.Stream request) {
            return base.Channel.GetSystemInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetSystemInfoAsync(System.IO.Stream request) {
            return base.Channel.GetSystemInfoAsync(request);
        }
        
        public System.IO.Stream GetSessionInfo(System.IO.Stream request) {
            return base.Channel.GetSessionInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetSessionInfoAsync(System.IO.Stream request) {
            return base.Channel.GetSessionInfoAsync(request);
        }
        
        public System.IO.Stream GetVersionInfo(System.IO.Stream request) {
            return base.Channel.GetVersionInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetVersionInfoAsync(System.IO.Stream request) {
            return base.Channel.GetVersionInfoAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ObviLix.MaxWebData.CheckCompatibilityResponse ObviLix.MaxWebData.IData.CheckCompatibility(ObviLix.MaxWebData.CheckCompatibilityRequest request) {
            return base.Channel.CheckCompatibility(request);
        }
        
        public int CheckCompatibility(string xmlManifest, out string xmlResult) {
            ObviLix.MaxWebData.CheckCompatibilityRequest inValue = new ObviLix.MaxWebData.CheckCompatibilityRequest();
            inValue.xmlManifest = xmlManifest;
            ObviLix.MaxWebData.CheckCompatibilityResponse retVal = ((ObviLix.MaxWebData.IData)(this)).CheckCompatibility(inValue);
            xmlResult = retVal.xmlResult;
            return retVal.CheckCompatibilityResult;
        }
        
        public System.Threading.Tasks.Task<ObviLix.MaxWebData.CheckCompatibilityResponse> CheckCompatibilityAsync(ObviLix.MaxWebData.CheckCompatibilityRequest request) {
            return base.Channel.CheckCompatibilityAsync(request);
        }
        
        public ObviLix.MaxWebData.ImportResults DatabaseTemplateImport(string token, string[] ImportFileNames, byte[][] ImportFilesData) {
            return base.Channel.DatabaseTemplateImport(token, ImportFileNames, ImportFilesData);
        }
        
        public System.Threading.Tasks.Task<ObviLix.MaxWebData.ImportResults> DatabaseTemplateImportAsync(string token, string[] ImportFileNames, byte[][] ImportFilesData) {
            return base.Channel.DatabaseTemplateImportAsync(token, ImportFileNames, ImportFilesData);
        }
        
        public System.IO.Stream Create(System.IO.Stream request) {
            return base.Channel.Create(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CreateAsync(System.IO.Stream request) {
            return base.Channel.CreateAsync(request);
        }
        
        public System.IO.Stream Read(System.IO.Stream request) {
            return base.Channel.Read(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ReadAsync(System.IO.Stream request) {
            return base.Channel.ReadAsync(request);
        }
        
        public System.IO.Stream Update(System.IO.Stream request) {
            return base.Channel.Update(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> UpdateAsync(System.IO.Stream request) {
            return base.Channel.UpdateAsync(request);
        }
        
        public System.IO.Stream Delete(System.IO.Stream request) {
            return base.Channel.Delete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DeleteAsync(System.IO.Stream request) {
            return base.Channel.DeleteAsync(request);
        }
        
        public System.IO.Stream FieldOptionsCreate(System.IO.Stream request) {
            return base.Channel.FieldOptionsCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsCreateAsync(System.IO.Stream request) {
            return base.Channel.FieldOptionsCreateAsync(request);
        }
        
        public System.IO.Stream FieldOptionsRead(System.IO.Stream request) {
            return base.Channel.FieldOptionsRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsReadAsync(System.IO.Stream request) {
            return base.Channel.FieldOptionsReadAsync(request);
        }
        
        public System.IO.Stream FieldOptionsUpdate(System.IO.Stream request) {
            return base.Channel.FieldOptionsUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsUpdateAsync(System.IO.Stream request) {
            return base.Channel.FieldOptionsUpdateAsync(request);
        }
        
        public System.IO.Stream FieldOptionsDelete(System.IO.Stream request) {
            return base.Channel.FieldOptionsDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> FieldOptionsDeleteAsync(System.IO.Stream request) {
            return base.Channel.FieldOptionsDeleteAsync(request);
        }
        
        public System.IO.Stream AbEntryCreate(System.IO.Stream request) {
            return base.Channel.AbEntryCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AbEntryCreateAsync(System.IO.Stream request) {
            return base.Channel.AbEntryCreateAsync(request);
        }
        
        public System.IO.Stream AbEntryRead(System.IO.Stream request) {
            return base.Channel.AbEntryRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AbEntryReadAsync(System.IO.Stream request) {
            return base.Channel.AbEntryReadAsync(request);
        }
        
        public System.IO.Stream AbEntryUpdate(System.IO.Stream request) {
            return base.Channel.AbEntryUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AbEntryUpdateAsync(System.IO.Stream request) {
            return base.Channel.AbEntryUpdateAsync(request);
        }
        
        public System.IO.Stream AbEntryDelete(System.IO.Stream request) {
            return base.Channel.AbEntryDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AbEntryDeleteAsync(System.IO.Stream request) {
            return base.Channel.AbEntryDeleteAsync(request);
        }
        
        public System.IO.Stream AbEntryGetFieldInfo(System.IO.Stream request) {
            return base.Channel.AbEntryGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AbEntryGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.AbEntryGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream AbEntryGetFieldOptions(System.IO.Stream request) {
            return base.Channel.AbEntryGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AbEntryGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.AbEntryGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream AddressCreate(System.IO.Stream request) {
            return base.Channel.AddressCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AddressCreateAsync(System.IO.Stream request) {
            return base.Channel.AddressCreateAsync(request);
        }
        
        public System.IO.Stream AddressRead(System.IO.Stream request) {
            return base.Channel.AddressRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AddressReadAsync(System.IO.Stream request) {
            return base.Channel.AddressReadAsync(request);
        }
        
        public System.IO.Stream AddressUpdate(System.IO.Stream request) {
            return base.Channel.AddressUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AddressUpdateAsync(System.IO.Stream request) {
            return base.Channel.AddressUpdateAsync(request);
        }
        
        public System.IO.Stream AddressDelete(System.IO.Stream request) {
            return base.Channel.AddressDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AddressDeleteAsync(System.IO.Stream request) {
            return base.Channel.AddressDeleteAsync(request);
        }
        
        public System.IO.Stream AddressGetFieldInfo(System.IO.Stream request) {
            return base.Channel.AddressGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AddressGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.AddressGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream AddressGetFieldOptions(System.IO.Stream request) {
            return base.Channel.AddressGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AddressGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.AddressGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream NoteCreate(System.IO.Stream request) {
            return base.Channel.NoteCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NoteCreateAsync(System.IO.Stream request) {
            return base.Channel.NoteCreateAsync(request);
        }
        
        public System.IO.Stream NoteRead(System.IO.Stream request) {
            return base.Channel.NoteRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NoteReadAsync(System.IO.Stream request) {
            return base.Channel.NoteReadAsync(request);
        }
        
        public System.IO.Stream NoteUpdate(System.IO.Stream request) {
            return base.Channel.NoteUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NoteUpdateAsync(System.IO.Stream request) {
            return base.Channel.NoteUpdateAsync(request);
        }
        
        public System.IO.Stream NoteDelete(System.IO.Stream request) {
            return base.Channel.NoteDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NoteDeleteAsync(System.IO.Stream request) {
            return base.Channel.NoteDeleteAsync(request);
        }
        
        public System.IO.Stream NoteGetFieldInfo(System.IO.Stream request) {
            return base.Channel.NoteGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NoteGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.NoteGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream NoteGetFieldOptions(System.IO.Stream request) {
            return base.Channel.NoteGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NoteGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.NoteGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream NoteCopy(System.IO.Stream request) {
            return base.Channel.NoteCopy(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> NoteCopyAsync(System.IO.Stream request) {
            return base.Channel.NoteCopyAsync(request);
        }
        
        public System.IO.Stream DocumentCreate(System.IO.Stream request) {
            return base.Channel.DocumentCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentCreateAsync(System.IO.Stream request) {
            return base.Channel.DocumentCreateAsync(request);
        }
        
        public System.IO.Stream DocumentRead(System.IO.Stream request) {
            return base.Channel.DocumentRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentReadAsync(System.IO.Stream request) {
            return base.Channel.DocumentReadAsync(request);
        }
        
        public System.IO.Stream DocumentDownload(string key) {
            return base.Channel.DocumentDownload(key);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentDownloadAsync(string key) {
            return base.Channel.DocumentDownloadAsync(key);
        }
        
        public System.IO.Stream DocumentUpdate(System.IO.Stream request) {
            return base.Channel.DocumentUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentUpdateAsync(System.IO.Stream request) {
            return base.Channel.DocumentUpdateAsync(request);
        }
        
        public System.IO.Stream DocumentDelete(System.IO.Stream request) {
            return base.Channel.DocumentDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentDeleteAsync(System.IO.Stream request) {
            return base.Channel.DocumentDeleteAsync(request);
        }
        
        public System.IO.Stream DocumentGetFieldInfo(System.IO.Stream request) {
            return base.Channel.DocumentGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.DocumentGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream DocumentGetFieldOptions(System.IO.Stream request) {
            return base.Channel.DocumentGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.DocumentGetFieldOptionsAsync(request);
        }
        
        public bool UploadFile(string token, string key, string fileName, System.IO.MemoryStream fileContents) {
            return base.Channel.UploadFile(token, key, fileName, fileContents);
        }
        
        public System.Threading.Tasks.Task<bool> UploadFileAsync(string token, string key, string fileName, System.IO.MemoryStream fileContents) {
            return base.Channel.UploadFileAsync(token, key, fileName, fileContents);
        }
        
        public System.IO.Stream BinaryUpload(System.IO.Stream request) {
            return base.Channel.BinaryUpload(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> BinaryUploadAsync(System.IO.Stream request) {
            return base.Channel.BinaryUploadAsync(request);
        }
        
        public System.IO.Stream DocumentCopy(System.IO.Stream request) {
            return base.Channel.DocumentCopy(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DocumentCopyAsync(System.IO.Stream request) {
            return base.Channel.DocumentCopyAsync(request);
        }
        
        public System.IO.Stream OpportunityCreate(System.IO.Stream request) {
            return base.Channel.OpportunityCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> OpportunityCreateAsync(System.IO.Stream request) {
            return base.Channel.OpportunityCreateAsync(request);
        }
        
        public System.IO.Stream OpportunityRead(System.IO.Stream request) {
            return base.Channel.OpportunityRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> OpportunityReadAsync(System.IO.Stream request) {
            return base.Channel.OpportunityReadAsync(request);
        }
        
        public System.IO.Stream OpportunityUpdate(System.IO.Stream request) {
            return base.Channel.OpportunityUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> OpportunityUpdateAsync(System.IO.Stream request) {
            return base.Channel.OpportunityUpdateAsync(request);
        }
        
        public System.IO.Stream OpportunityDelete(System.IO.Stream request) {
            return base.Channel.OpportunityDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> OpportunityDeleteAsync(System.IO.Stream request) {
            return base.Channel.OpportunityDeleteAsync(request);
        }
        
        public System.IO.Stream OpportunityGetFieldInfo(System.IO.Stream request) {
            return base.Channel.OpportunityGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> OpportunityGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.OpportunityGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream OpportunityGetFieldOptions(System.IO.Stream request) {
            return base.Channel.OpportunityGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> OpportunityGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.OpportunityGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream CaseCreate(System.IO.Stream request) {
            return base.Channel.CaseCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CaseCreateAsync(System.IO.Stream request) {
            return base.Channel.CaseCreateAsync(request);
        }
        
        public System.IO.Stream CaseRead(System.IO.Stream request) {
            return base.Channel.CaseRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CaseReadAsync(System.IO.Stream request) {
            return base.Channel.CaseReadAsync(request);
        }
        
        public System.IO.Stream CaseUpdate(System.IO.Stream request) {
            return base.Channel.CaseUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CaseUpdateAsync(System.IO.Stream request) {
            return base.Channel.CaseUpdateAsync(request);
        }
        
        public System.IO.Stream CaseDelete(System.IO.Stream request) {
            return base.Channel.CaseDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CaseDeleteAsync(System.IO.Stream request) {
            return base.Channel.CaseDeleteAsync(request);
        }
        
        public System.IO.Stream CaseGetFieldInfo(System.IO.Stream request) {
            return base.Channel.CaseGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CaseGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.CaseGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream CaseGetFieldOptions(System.IO.Stream request) {
            return base.Channel.CaseGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CaseGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.CaseGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream AppointmentCreate(System.IO.Stream request) {
            return base.Channel.AppointmentCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AppointmentCreateAsync(System.IO.Stream request) {
            return base.Channel.AppointmentCreateAsync(request);
        }
        
        public System.IO.Stream AppointmentRead(System.IO.Stream request) {
            return base.Channel.AppointmentRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AppointmentReadAsync(System.IO.Stream request) {
            return base.Channel.AppointmentReadAsync(request);
        }
        
        public System.IO.Stream AppointmentUpdate(System.IO.Stream request) {
            return base.Channel.AppointmentUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AppointmentUpdateAsync(System.IO.Stream request) {
            return base.Channel.AppointmentUpdateAsync(request);
        }
        
        public System.IO.Stream AppointmentDelete(System.IO.Stream request) {
            return base.Channel.AppointmentDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AppointmentDeleteAsync(System.IO.Stream request) {
            return base.Channel.AppointmentDeleteAsync(request);
        }
        
        public System.IO.Stream AppointmentGetFieldInfo(System.IO.Stream request) {
            return base.Channel.AppointmentGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AppointmentGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.AppointmentGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream AppointmentGetFieldOptions(System.IO.Stream request) {
            return base.Channel.AppointmentGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> AppointmentGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.AppointmentGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream FreeTimeRead(System.IO.Stream request) {
            return base.Channel.FreeTimeRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> FreeTimeReadAsync(System.IO.Stream request) {
            return base.Channel.FreeTimeReadAsync(request);
        }
        
        public System.IO.Stream FreeTimeGetFieldInfo(System.IO.Stream request) {
            return base.Channel.FreeTimeGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> FreeTimeGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.FreeTimeGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream FreeTimeGetFieldOptions(System.IO.Stream request) {
            return base.Channel.FreeTimeGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> FreeTimeGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.FreeTimeGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream TaskCreate(System.IO.Stream request) {
            return base.Channel.TaskCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> TaskCreateAsync(System.IO.Stream request) {
            return base.Channel.TaskCreateAsync(request);
        }
        
        public System.IO.Stream TaskRead(System.IO.Stream request) {
            return base.Channel.TaskRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> TaskReadAsync(System.IO.Stream request) {
            return base.Channel.TaskReadAsync(request);
        }
        
        public System.IO.Stream TaskUpdate(System.IO.Stream request) {
            return base.Channel.TaskUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> TaskUpdateAsync(System.IO.Stream request) {
            return base.Channel.TaskUpdateAsync(request);
        }
        
        public System.IO.Stream TaskDelete(System.IO.Stream request) {
            return base.Channel.TaskDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> TaskDeleteAsync(System.IO.Stream request) {
            return base.Channel.TaskDeleteAsync(request);
        }
        
        public System.IO.Stream TaskGetFieldInfo(System.IO.Stream request) {
            return base.Channel.TaskGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> TaskGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.TaskGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream TaskGetFieldOptions(System.IO.Stream request) {
            return base.Channel.TaskGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> TaskGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.TaskGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream CustomCreate(System.IO.Stream request) {
            return base.Channel.CustomCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomCreateAsync(System.IO.Stream request) {
            return base.Channel.CustomCreateAsync(request);
        }
        
        public System.IO.Stream CustomRead(System.IO.Stream request) {
            return base.Channel.CustomRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomReadAsync(System.IO.Stream request) {
            return base.Channel.CustomReadAsync(request);
        }
        
        public System.IO.Stream CustomUpdate(System.IO.Stream request) {
            return base.Channel.CustomUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomUpdateAsync(System.IO.Stream request) {
            return base.Channel.CustomUpdateAsync(request);
        }
        
        public System.IO.Stream CustomDelete(System.IO.Stream request) {
            return base.Channel.CustomDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomDeleteAsync(System.IO.Stream request) {
            return base.Channel.CustomDeleteAsync(request);
        }
        
        public System.IO.Stream CustomGetFieldInfo(System.IO.Stream request) {
            return base.Channel.CustomGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.CustomGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream CustomGetFieldOptions(System.IO.Stream request) {
            return base.Channel.CustomGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.CustomGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream CustomChildCreate(System.IO.Stream request) {
            return base.Channel.CustomChildCreate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomChildCreateAsync(System.IO.Stream request) {
            return base.Channel.CustomChildCreateAsync(request);
        }
        
        public System.IO.Stream CustomChildRead(System.IO.Stream request) {
            return base.Channel.CustomChildRead(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomChildReadAsync(System.IO.Stream request) {
            return base.Channel.CustomChildReadAsync(request);
        }
        
        public System.IO.Stream CustomChildUpdate(System.IO.Stream request) {
            return base.Channel.CustomChildUpdate(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomChildUpdateAsync(System.IO.Stream request) {
            return base.Channel.CustomChildUpdateAsync(request);
        }
        
        public System.IO.Stream CustomChildDelete(System.IO.Stream request) {
            return base.Channel.CustomChildDelete(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomChildDeleteAsync(System.IO.Stream request) {
            return base.Channel.CustomChildDeleteAsync(request);
        }
        
        public System.IO.Stream CustomChildGetFieldInfo(System.IO.Stream request) {
            return base.Channel.CustomChildGetFieldInfo(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomChildGetFieldInfoAsync(System.IO.Stream request) {
            return base.Channel.CustomChildGetFieldInfoAsync(request);
        }
        
        public System.IO.Stream CustomChildGetFieldOptions(System.IO.Stream request) {
            return base.Channel.CustomChildGetFieldOptions(request);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> CustomChildGetFieldOptionsAsync(System.IO.Stream request) {
            return base.Channel.CustomChildGetFieldOptionsAsync(request);
        }
        
        public System.IO.Stream EmailProfileCreate(System.IO.Stream request) {
            return base.Channel.EmailProfileCreate(request);
        }

        public System.Threading.Tasks.Task<System.IO.Stream> EmailProfileCreateAsync(System.IO.Stream request) {
            return base.Channel.EmailProfileCreateAsync(request);
        }

        public System.IO.Stream EmailProfileRead(System.IO.Stream request) {
            return base.Channel.EmailProfileRead(request);
        }

        public System.Threading.Tasks.Task<System.IO.Stream> EmailProfileReadAsync(System.IO.Stream request) {
            return base.Channel.EmailProfileReadAsync(request);
        }

        public System.IO.Stream EmailProfileUpdate(System.IO.Stream request) {
            return base.Channel.EmailProfileUpdate(request);
        }

        public System.Threading.Tasks.Task<System.IO.Stream> EmailProfileUpdateAsync(System.IO.Stream request) {
            return base.Channel.EmailProfileUpdateAsync(request);
        }
    }
}
