namespace MarkupToPDF.markus_api
{
    using System.Runtime.Serialization;
    using System;
    using System.Windows;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="KCOM_BasicParam", Namespace="http://schemas.datacontract.org/2004/07/IKCOM")]
    public class KCOM_BasicParam : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string documentIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string projectNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string userIDField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string documentID {
            get {
                return this.documentIDField;
            }
            set {
                if ((object.ReferenceEquals(this.documentIDField, value) != true)) {
                    this.documentIDField = value;
                    this.RaisePropertyChanged("documentID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string projectNo {
            get {
                return this.projectNoField;
            }
            set {
                if ((object.ReferenceEquals(this.projectNoField, value) != true)) {
                    this.projectNoField = value;
                    this.RaisePropertyChanged("projectNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string userID {
            get {
                return this.userIDField;
            }
            set {
                if ((object.ReferenceEquals(this.userIDField, value) != true)) {
                    this.userIDField = value;
                    this.RaisePropertyChanged("userID");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VPRevision", Namespace="http://schemas.datacontract.org/2004/07/IKCOM")]
    public class VPRevision : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DOCUMENT_IDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FROM_VENDORField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroupNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSyncPossibleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RESULTField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RevNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TO_VENDORField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DOCUMENT_ID {
            get {
                return this.DOCUMENT_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.DOCUMENT_IDField, value) != true)) {
                    this.DOCUMENT_IDField = value;
                    this.RaisePropertyChanged("DOCUMENT_ID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocNo {
            get {
                return this.DocNoField;
            }
            set {
                if ((object.ReferenceEquals(this.DocNoField, value) != true)) {
                    this.DocNoField = value;
                    this.RaisePropertyChanged("DocNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FROM_VENDOR {
            get {
                return this.FROM_VENDORField;
            }
            set {
                if ((object.ReferenceEquals(this.FROM_VENDORField, value) != true)) {
                    this.FROM_VENDORField = value;
                    this.RaisePropertyChanged("FROM_VENDOR");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroupNo {
            get {
                return this.GroupNoField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupNoField, value) != true)) {
                    this.GroupNoField = value;
                    this.RaisePropertyChanged("GroupNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSyncPossible {
            get {
                return this.IsSyncPossibleField;
            }
            set {
                if ((this.IsSyncPossibleField.Equals(value) != true)) {
                    this.IsSyncPossibleField = value;
                    this.RaisePropertyChanged("IsSyncPossible");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RESULT {
            get {
                return this.RESULTField;
            }
            set {
                if ((object.ReferenceEquals(this.RESULTField, value) != true)) {
                    this.RESULTField = value;
                    this.RaisePropertyChanged("RESULT");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RevNo {
            get {
                return this.RevNoField;
            }
            set {
                if ((object.ReferenceEquals(this.RevNoField, value) != true)) {
                    this.RevNoField = value;
                    this.RaisePropertyChanged("RevNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TO_VENDOR {
            get {
                return this.TO_VENDORField;
            }
            set {
                if ((object.ReferenceEquals(this.TO_VENDORField, value) != true)) {
                    this.TO_VENDORField = value;
                    this.RaisePropertyChanged("TO_VENDOR");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MarkupInfoItem", Namespace="http://schemas.datacontract.org/2004/07/IKCOM")]
    public class MarkupInfoItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AvoidConsolidateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ConsolidateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DepatmentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DisplayColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsPreviewUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MarkupInfoIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MarkupItem[] MarkupListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MarkupVersionIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PageCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PartConsolidateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UpdateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool userDeleteField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AvoidConsolidate {
            get {
                return this.AvoidConsolidateField;
            }
            set {
                if ((this.AvoidConsolidateField.Equals(value) != true)) {
                    this.AvoidConsolidateField = value;
                    this.RaisePropertyChanged("AvoidConsolidate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Consolidate {
            get {
                return this.ConsolidateField;
            }
            set {
                if ((this.ConsolidateField.Equals(value) != true)) {
                    this.ConsolidateField = value;
                    this.RaisePropertyChanged("Consolidate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreateTime {
            get {
                return this.CreateTimeField;
            }
            set {
                if ((this.CreateTimeField.Equals(value) != true)) {
                    this.CreateTimeField = value;
                    this.RaisePropertyChanged("CreateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Depatment {
            get {
                return this.DepatmentField;
            }
            set {
                if ((object.ReferenceEquals(this.DepatmentField, value) != true)) {
                    this.DepatmentField = value;
                    this.RaisePropertyChanged("Depatment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayColor {
            get {
                return this.DisplayColorField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayColorField, value) != true)) {
                    this.DisplayColorField = value;
                    this.RaisePropertyChanged("DisplayColor");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPreviewUser {
            get {
                return this.IsPreviewUserField;
            }
            set {
                if ((this.IsPreviewUserField.Equals(value) != true)) {
                    this.IsPreviewUserField = value;
                    this.RaisePropertyChanged("IsPreviewUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MarkupInfoID {
            get {
                return this.MarkupInfoIDField;
            }
            set {
                if ((object.ReferenceEquals(this.MarkupInfoIDField, value) != true)) {
                    this.MarkupInfoIDField = value;
                    this.RaisePropertyChanged("MarkupInfoID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MarkupItem[] MarkupList {
            get {
                return this.MarkupListField;
            }
            set {
                if ((object.ReferenceEquals(this.MarkupListField, value) != true)) {
                    this.MarkupListField = value;
                    this.RaisePropertyChanged("MarkupList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MarkupVersionID {
            get {
                return this.MarkupVersionIDField;
            }
            set {
                if ((object.ReferenceEquals(this.MarkupVersionIDField, value) != true)) {
                    this.MarkupVersionIDField = value;
                    this.RaisePropertyChanged("MarkupVersionID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageCount {
            get {
                return this.PageCountField;
            }
            set {
                if ((this.PageCountField.Equals(value) != true)) {
                    this.PageCountField = value;
                    this.RaisePropertyChanged("PageCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PartConsolidate {
            get {
                return this.PartConsolidateField;
            }
            set {
                if ((this.PartConsolidateField.Equals(value) != true)) {
                    this.PartConsolidateField = value;
                    this.RaisePropertyChanged("PartConsolidate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UpdateTime {
            get {
                return this.UpdateTimeField;
            }
            set {
                if ((this.UpdateTimeField.Equals(value) != true)) {
                    this.UpdateTimeField = value;
                    this.RaisePropertyChanged("UpdateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIDField, value) != true)) {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool userDelete {
            get {
                return this.userDeleteField;
            }
            set {
                if ((this.userDeleteField.Equals(value) != true)) {
                    this.userDeleteField = value;
                    this.RaisePropertyChanged("userDelete");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MarkupItem", Namespace="http://schemas.datacontract.org/2004/07/IKCOM")]
    public class MarkupItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int Data_TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PageNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParsingMemoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Data {
            get {
                return this.DataField;
            }
            set {
                if ((object.ReferenceEquals(this.DataField, value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Data_Type {
            get {
                return this.Data_TypeField;
            }
            set {
                if ((this.Data_TypeField.Equals(value) != true)) {
                    this.Data_TypeField = value;
                    this.RaisePropertyChanged("Data_Type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.IDField;
            }
            set {
                if ((object.ReferenceEquals(this.IDField, value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageNumber {
            get {
                return this.PageNumberField;
            }
            set {
                if ((this.PageNumberField.Equals(value) != true)) {
                    this.PageNumberField = value;
                    this.RaisePropertyChanged("PageNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParsingMemo {
            get {
                return this.ParsingMemoField;
            }
            set {
                if ((object.ReferenceEquals(this.ParsingMemoField, value) != true)) {
                    this.ParsingMemoField = value;
                    this.RaisePropertyChanged("ParsingMemo");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceDeepViewClient : System.ServiceModel.ClientBase<ServiceDeepView>, ServiceDeepView {

        public ServiceDeepViewClient() {
        }

        public ServiceDeepViewClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public ServiceDeepViewClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceDeepViewClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceDeepViewClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public KCOM_SystemInfo GetSystemData() {
            return base.Channel.GetSystemData();
        }

        public KCOMDataModel.DataModel.FAVORITE_DOC[] GetFavoriteVP(string PrjNo, string userID, string sharepointItemID) {
            return base.Channel.GetFavoriteVP(PrjNo, userID, sharepointItemID);
        }

        public bool EditFavoriteVP(string prjNo, string userID, string docID, int state, string description) {
            return base.Channel.EditFavoriteVP(prjNo, userID, docID, state, description);
        }

        public bool DelFavoriteVP(string prjNo, string userID, int SavePageNo, string docID) {
            return base.Channel.DelFavoriteVP(prjNo, userID, SavePageNo, docID);
        }

        public System.Windows.Rect[] GetCompareRect(string projectNo, string originDocItem_ID, string targetDocItem_ID, string originPageNo, string targetPageNo, string isInternalAddress) {
            return
                base.Channel.GetCompareRect(projectNo, originDocItem_ID, targetDocItem_ID, originPageNo, targetPageNo, isInternalAddress);
        }

        public FinalPDFResult SetFinalPDF(string ProjectNo, string DocInfoID, string MarkupInfoID, string CreateUserID) {
            return base.Channel.SetFinalPDF(ProjectNo, DocInfoID, MarkupInfoID, CreateUserID);
        }

        public bool GetConversionState(KCOM_BasicParam param) {
            return base.Channel.GetConversionState(param);
        }

        public VPRevision[] GetVPRevisionHistory(string ProjectNo, string vpNo, string DocumentId) {
            return base.Channel.GetVPRevisionHistory(ProjectNo, vpNo, DocumentId);
        }

        /// <summary>
        /// Project No 로 파일 정보를 찾아오는 함수
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public KCOMDataModel.DataModel.DOCINFO GetDocInfo(KCOM_BasicParam param) {
            return base.Channel.GetDocInfo(param);
        }

        /// <summary>
        /// UserID로 시스템 관리자 여부를 체크해서 true or false 리턴
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public bool GetCheckSystemAdmin(string UserID) {

            return base.Channel.GetCheckSystemAdmin(UserID);
        }

        public KCOMDataModel.DataModel.DOCUMENT_ITEM GetDocumentItemInfo(KCOM_BasicParam param) {
            return base.Channel.GetDocumentItemInfo(param);
        }

        /// <summary>
        /// Project No와 DocInfoId로 해당 파일의 모든 코멘트 정보를 리턴
        /// </summary>
        /// <param name="ProjectNo"></param>
        /// <param name="DocInfoId"></param>
        /// <returns></returns>
        public MarkupInfoItem[] GetMarkupInfoItems(string ProjectNo, string DocInfoId) {
            return base.Channel.GetMarkupInfoItems(ProjectNo, DocInfoId);
        }

        /// <summary>
        /// 동기화 대상 파일의 모든 코멘트 정보를 리턴
        /// </summary>
        /// <param name="ProjectNo"></param>
        /// <param name="DocInfoId"></param>
        /// <param name="currentUser"></param>
        /// <returns></returns>
        public MarkupInfoItem[] GetSyncMarkupInfoItems(string ProjectNo, string DocInfoId, string currentUser) {
            return base.Channel.GetSyncMarkupInfoItems(ProjectNo, DocInfoId, currentUser);
        }

        /// <summary>
        /// 사용자가 속한 Dept 정보로 사용자 정보와 부서별 회사이름을 가져옴
        /// </summary>
        /// <param name="ProjectNo"></param>
        /// <param name="UserID"></param>        
        /// <returns></returns>
        public KCOMDataModel.DataModel.MEMBER[] GetUserData(string ProjectNo, string UserID) {
            return base.Channel.GetUserData(ProjectNo, UserID);
        }

        /// <summary>
        /// 부서 정보를 가져옴
        /// </summary>
        /// <param name="UserDept"></param>
        /// <returns></returns>
        public string[] GetDeptData(string UserDept) {
            return base.Channel.GetDeptData(UserDept);
        }

        /// <summary>
        /// 마크업 삭제(속성 변경)
        /// </summary>
        /// <param name="ProjectNo"></param>
        /// <param name="MarkupInfoID"></param>
        /// <returns></returns>
        public bool DeleteMarkup(string ProjectNo, string MarkupInfoID) {
            return base.Channel.DeleteMarkup(ProjectNo, MarkupInfoID);
        }

        public bool SetFavoriteVP(string prjNo, string userID, string groupNo, string docNo, string rev, int SavePageNo, string documentItemID, string VPDescription, FAVORITE_FLAG flag) {
            return base.Channel.SetFavoriteVP(prjNo, userID, groupNo, docNo, rev, SavePageNo, documentItemID, VPDescription, flag);
        }

        /// <summary>
        /// 마크업 정보 저장
        /// </summary>
        /// <param name="UserState"></param>
        /// <param name="project_no"></param>
        /// <param name="doc_id"></param>
        /// <param name="user_id"></param>
        /// <param name="mlmarkup_data"></param>
        /// <returns></returns>        
        public bool SaveMarkupData(MarkupInfoItem UserState, string project_no, string doc_id, string user_id, KCOMDataModel.DataModel.MARKUP_DATA[] mlmarkup_data) {
            return base.Channel.SaveMarkupData(UserState, project_no, doc_id, user_id, mlmarkup_data);
        }

        public bool SaveSymbol(KCOMDataModel.DataModel.SYMBOL_PRIVATE symbol_private) {
            return base.Channel.SaveSymbol(symbol_private);
        }

        public bool DeleteSymbol(string symbol_id) {
            return base.Channel.DeleteSymbol(symbol_id);
        }

        public bool RenameSymbol(string symbol_id, string name) {
            return base.Channel.RenameSymbol(symbol_id, name);
        }

        public bool AddCheckListHistory(string project_no, KCOMDataModel.DataModel.CHECK_LIST_HISTORY Check_History) {
            return base.Channel.AddCheckListHistory(project_no, Check_History);
        }

        public bool SaveCheckListHistory(string project_no, string rev, KCOMDataModel.DataModel.CHECK_LIST_HISTORY Check_History) {
            return base.Channel.SaveCheckListHistory(project_no, rev, Check_History);
        }

        public bool SaveCheckList(string project_no, string _id, KCOMDataModel.DataModel.CHECK_LIST Check_value) {
            return base.Channel.SaveCheckList(project_no, _id, Check_value);
        }

        public bool AddCheckList(string project_no, KCOMDataModel.DataModel.CHECK_LIST Check_value) {
            return base.Channel.AddCheckList(project_no, Check_value);
        }

        public KCOMDataModel.DataModel.CHECK_LIST GetCheckList(string project_no, string _id) {
            return base.Channel.GetCheckList(project_no, _id);
        }

        public KCOMDataModel.DataModel.CHECK_LIST_HISTORY[] GetCheckListHistory(string project_no, string _id) {
            return base.Channel.GetCheckListHistory(project_no, _id);
        }

        /// <summary>
        /// 페이지 각도를 저장
        /// </summary>
        /// <param name="project_no"></param>
        /// <param name="_mldocpage"></param>
        public bool SavePageAngle(string project_no, KCOMDataModel.DataModel.DOCPAGE[] _mldocpage) {
            return base.Channel.SavePageAngle(project_no, _mldocpage);
        }

        public KCOMDataModel.DataModel.MARKUP_INFO GetMarkupInfo(string project_no, string _id) {
            return base.Channel.GetMarkupInfo(project_no, _id);
        }

        public string[] GetMarkupDataListperPage(string project_no, string _markupinfoid, int _pageNo) {
            return base.Channel.GetMarkupDataListperPage(project_no, _markupinfoid, _pageNo);
        }

        public bool AddMarkupInfo(string project_no, KCOMDataModel.DataModel.MARKUP_INFO value) {
            return base.Channel.AddMarkupInfo(project_no, value);
        }

        public bool AddMarkupInfoVersion(string project_no, KCOMDataModel.DataModel.MARKUP_INFO_VERSION value) {
            return base.Channel.AddMarkupInfoVersion(project_no, value);
        }

        public bool AddMarkupData(string project_no, KCOMDataModel.DataModel.MARKUP_DATA value) {
            return base.Channel.AddMarkupData(project_no, value);
        }

        public bool AvoidMarkupInfo(string project_no, string _doc_id) {
            return base.Channel.AvoidMarkupInfo(project_no, _doc_id);
        }

        public bool SaveMarkupInfo(string project_no, string _id, KCOMDataModel.DataModel.MARKUP_INFO value) {
            return base.Channel.SaveMarkupInfo(project_no, _id, value);
        }

        public KCOMDataModel.DataModel.MARKUP_DATA[] GetMarkupDataList(string project_no, string _versionid) {
            return base.Channel.GetMarkupDataList(project_no, _versionid);
        }

        public bool Consolidate(string project_no, string _user_id, string _doc_id, MarkupInfoItem[] markupInfoItems) {
            return base.Channel.Consolidate(project_no, _user_id, _doc_id, markupInfoItems);
        }

        public KCOMDataModel.DataModel.MEMBER GetMember(string project_no, string user_id) {
            return base.Channel.GetMember(project_no, user_id);
        }

        public KCOMDataModel.DataModel.SYMBOL_PRIVATE[] GetSymbolList(string user_id) {
            return base.Channel.GetSymbolList(user_id);
        }

        public string[] GetPublicSymbolDeptList() {
            return base.Channel.GetPublicSymbolDeptList();
        }

        public KCOMDataModel.DataModel.SYMBOL_PUBLIC[] GetPublicSymbolList(string dept) {
            return base.Channel.GetPublicSymbolList(dept);
        }

        public string GetSymbolData(string id, int type) {
            return base.Channel.GetSymbolData(id, type);
        }

        public string GetSignData(string project_no, string user_id) {
            return base.Channel.GetSignData(project_no, user_id);
        }
    }
}
