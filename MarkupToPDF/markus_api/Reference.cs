using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace MarkupToPDF.markus_api
{

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "FinalStatus", Namespace = "http://schemas.datacontract.org/2004/07/IFinalPDF")]
	public enum FinalStatus
	{

		[EnumMember()]
		Insert,

		[EnumMember()]
		Wait,

		[EnumMember()]
		Create,

		[EnumMember()]
		PdfStamp,

		[EnumMember()]
		Success,

		[EnumMember()]
		Error,

		[EnumMember()]
		Normal,

		[EnumMember()]
		Waitting
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "FAVORITE_FLAG", Namespace = "http://schemas.datacontract.org/2004/07/IKCOM")]
	public enum FAVORITE_FLAG
	{

		[EnumMember()]
		ALL,

		[EnumMember()]
		TeamShare,

		[EnumMember()]
		Personal
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContractAttribute(Namespace = "", ConfigurationName = "markus_api.ServiceDeepView")]
	public interface ServiceDeepView
	{
		[OperationContract(Action = "urn:ServiceDeepView/GetSystemData", ReplyAction = "urn:ServiceDeepView/GetSystemDataResponse")]
		KCOM_SystemInfo GetSystemData();

		[OperationContract(Action = "urn:ServiceDeepView/GetFavoriteVP", ReplyAction = "urn:ServiceDeepView/GetFavoriteVPResponse")]
		KCOMDataModel.DataModel.FAVORITE_DOC[] GetFavoriteVP(string PrjNo, string userID, string sharepointItemID);

		[OperationContract(Action = "urn:ServiceDeepView/EditFavoriteVP", ReplyAction = "urn:ServiceDeepView/EditFavoriteVPResponse")]
		bool EditFavoriteVP(string prjNo, string userID, string docID, int state, string description);

		[OperationContract(Action = "urn:ServiceDeepView/DelFavoriteVP", ReplyAction = "urn:ServiceDeepView/DelFavoriteVPResponse")]
		bool DelFavoriteVP(string prjNo, string userID, int SavePageNo, string docID);

		[OperationContract(Action = "urn:ServiceDeepView/GetCompareRect", ReplyAction = "urn:ServiceDeepView/GetCompareRectResponse")]
		System.Windows.Rect[] GetCompareRect(string projectNo, string originDocItem_ID, string targetDocItem_ID, string originPageNo, string targetPageNo, string isInternalAddress);

		[OperationContract(Action = "urn:ServiceDeepView/SetFinalPDF", ReplyAction = "urn:ServiceDeepView/SetFinalPDFResponse")]
		markus_api.FinalPDFResult SetFinalPDF(string ProjectNo, string DocInfoID, string MarkupInfoID, string CreateUserID);

		[OperationContract(Action = "urn:ServiceDeepView/GetConversionState", ReplyAction = "urn:ServiceDeepView/GetConversionStateResponse")]
		bool GetConversionState(KCOM_BasicParam param);

		[OperationContract(Action = "urn:ServiceDeepView/GetVPRevisionHistory", ReplyAction = "urn:ServiceDeepView/GetVPRevisionHistoryResponse")]
		markus_api.VPRevision[] GetVPRevisionHistory(string ProjectNo, string vpNo, string DocumentId);

		[OperationContract(Action = "urn:ServiceDeepView/GetDocInfo", ReplyAction = "urn:ServiceDeepView/GetDocInfoResponse")]
		KCOMDataModel.DataModel.DOCINFO GetDocInfo(KCOM_BasicParam param);

		[OperationContract(Action = "urn:ServiceDeepView/GetCheckSystemAdmin", ReplyAction = "urn:ServiceDeepView/GetCheckSystemAdminResponse")]
		bool GetCheckSystemAdmin(string UserID);

		[OperationContract(Action = "urn:ServiceDeepView/GetDocumentItemInfo", ReplyAction = "urn:ServiceDeepView/GetDocumentItemInfoResponse")]
		KCOMDataModel.DataModel.DOCUMENT_ITEM GetDocumentItemInfo(KCOM_BasicParam param);

		[OperationContract(Action = "urn:ServiceDeepView/GetMarkupInfoItems", ReplyAction = "urn:ServiceDeepView/GetMarkupInfoItemsResponse")]
		MarkupInfoItem[] GetMarkupInfoItems(string ProjectNo, string DocInfoId);

		[OperationContract(Action = "urn:ServiceDeepView/GetSyncMarkupInfoItems", ReplyAction = "urn:ServiceDeepView/GetSyncMarkupInfoItemsResponse")]
		MarkupInfoItem[] GetSyncMarkupInfoItems(string ProjectNo, string DocInfoId, string currentUser);

		[OperationContract(Action = "urn:ServiceDeepView/GetUserData", ReplyAction = "urn:ServiceDeepView/GetUserDataResponse")]
		KCOMDataModel.DataModel.MEMBER[] GetUserData(string ProjectNo, string UserID);

		[OperationContract(Action = "urn:ServiceDeepView/GetDeptData", ReplyAction = "urn:ServiceDeepView/GetDeptDataResponse")]
		string[] GetDeptData(string UserDept);

		[OperationContract(Action = "urn:ServiceDeepView/DeleteMarkup", ReplyAction = "urn:ServiceDeepView/DeleteMarkupResponse")]
		bool DeleteMarkup(string ProjectNo, string MarkupInfoID);

		[OperationContract(Action = "urn:ServiceDeepView/SetFavoriteVP", ReplyAction = "urn:ServiceDeepView/SetFavoriteVPResponse")]
		bool SetFavoriteVP(string prjNo, string userID, string groupNo, string docNo, string rev, int SavePageNo, string documentItemID, string VPDescription, markus_api.FAVORITE_FLAG flag);

		[OperationContract(Action = "urn:ServiceDeepView/SaveMarkupData", ReplyAction = "urn:ServiceDeepView/SaveMarkupDataResponse")]
		bool SaveMarkupData(MarkupInfoItem UserState, string project_no, string doc_id, string user_id, KCOMDataModel.DataModel.MARKUP_DATA[] mlmarkup_data);

		[OperationContract(Action = "urn:ServiceDeepView/SaveSymbol", ReplyAction = "urn:ServiceDeepView/SaveSymbolResponse")]
		bool SaveSymbol(KCOMDataModel.DataModel.SYMBOL_PRIVATE symbol_private);

		[OperationContract(Action = "urn:ServiceDeepView/DeleteSymbol", ReplyAction = "urn:ServiceDeepView/DeleteSymbolResponse")]
		bool DeleteSymbol(string symbol_id);

		[OperationContract(Action = "urn:ServiceDeepView/RenameSymbol", ReplyAction = "urn:ServiceDeepView/RenameSymbolResponse")]
		bool RenameSymbol(string symbol_id, string name);

		[OperationContract(Action = "urn:ServiceDeepView/AddCheckListHistory", ReplyAction = "urn:ServiceDeepView/AddCheckListHistoryResponse")]
		bool AddCheckListHistory(string project_no, KCOMDataModel.DataModel.CHECK_LIST_HISTORY Check_History);

		[OperationContract(Action = "urn:ServiceDeepView/SaveCheckListHistory", ReplyAction = "urn:ServiceDeepView/SaveCheckListHistoryResponse")]
		bool SaveCheckListHistory(string project_no, string rev, KCOMDataModel.DataModel.CHECK_LIST_HISTORY Check_History);

		[OperationContract(Action = "urn:ServiceDeepView/SaveCheckList", ReplyAction = "urn:ServiceDeepView/SaveCheckListResponse")]
		bool SaveCheckList(string project_no, string _id, KCOMDataModel.DataModel.CHECK_LIST Check_value);

		[OperationContract(Action = "urn:ServiceDeepView/AddCheckList", ReplyAction = "urn:ServiceDeepView/AddCheckListResponse")]
		bool AddCheckList(string project_no, KCOMDataModel.DataModel.CHECK_LIST Check_value);

		[OperationContract(Action = "urn:ServiceDeepView/GetCheckList", ReplyAction = "urn:ServiceDeepView/GetCheckListResponse")]
		KCOMDataModel.DataModel.CHECK_LIST GetCheckList(string project_no, string _id);

		[OperationContract(Action = "urn:ServiceDeepView/GetCheckListHistory", ReplyAction = "urn:ServiceDeepView/GetCheckListHistoryResponse")]
		KCOMDataModel.DataModel.CHECK_LIST_HISTORY[] GetCheckListHistory(string project_no, string _id);

		[OperationContract(Action = "urn:ServiceDeepView/SavePageAngle", ReplyAction = "urn:ServiceDeepView/SavePageAngleResponse")]
		bool SavePageAngle(string project_no, KCOMDataModel.DataModel.DOCPAGE[] _mldocpage);

		[OperationContract(Action = "urn:ServiceDeepView/GetMarkupInfo", ReplyAction = "urn:ServiceDeepView/GetMarkupInfoResponse")]
		KCOMDataModel.DataModel.MARKUP_INFO GetMarkupInfo(string project_no, string _id);

		[OperationContract(Action = "urn:ServiceDeepView/GetMarkupDataListperPage", ReplyAction = "urn:ServiceDeepView/GetMarkupDataListperPageResponse")]
		string[] GetMarkupDataListperPage(string project_no, string _markupinfoid, int _pageNo);

		[OperationContract(Action = "urn:ServiceDeepView/AddMarkupInfo", ReplyAction = "urn:ServiceDeepView/AddMarkupInfoResponse")]
		bool AddMarkupInfo(string project_no, KCOMDataModel.DataModel.MARKUP_INFO value);

		[OperationContract(Action = "urn:ServiceDeepView/AddMarkupInfoVersion", ReplyAction = "urn:ServiceDeepView/AddMarkupInfoVersionResponse")]
		bool AddMarkupInfoVersion(string project_no, KCOMDataModel.DataModel.MARKUP_INFO_VERSION value);

		[OperationContract(Action = "urn:ServiceDeepView/AddMarkupData", ReplyAction = "urn:ServiceDeepView/AddMarkupDataResponse")]
		bool AddMarkupData(string project_no, KCOMDataModel.DataModel.MARKUP_DATA value);

		[OperationContract(Action = "urn:ServiceDeepView/AvoidMarkupInfo", ReplyAction = "urn:ServiceDeepView/AvoidMarkupInfoResponse")]
		bool AvoidMarkupInfo(string project_no, string _doc_id);

		[OperationContract(Action = "urn:ServiceDeepView/SaveMarkupInfo", ReplyAction = "urn:ServiceDeepView/SaveMarkupInfoResponse")]
		bool SaveMarkupInfo(string project_no, string _id, KCOMDataModel.DataModel.MARKUP_INFO value);

		[OperationContract(Action = "urn:ServiceDeepView/GetMarkupDataList", ReplyAction = "urn:ServiceDeepView/GetMarkupDataListResponse")]
		KCOMDataModel.DataModel.MARKUP_DATA[] GetMarkupDataList(string project_no, string _versionid);

		[OperationContract(Action = "urn:ServiceDeepView/Consolidate", ReplyAction = "urn:ServiceDeepView/ConsolidateResponse")]
		bool Consolidate(string project_no, string _user_id, string _doc_id, MarkupInfoItem[] markupInfoItems);

		[OperationContract(Action = "urn:ServiceDeepView/GetMember", ReplyAction = "urn:ServiceDeepView/GetMemberResponse")]
		KCOMDataModel.DataModel.MEMBER GetMember(string project_no, string user_id);

		[OperationContract(Action = "urn:ServiceDeepView/GetSymbolList", ReplyAction = "urn:ServiceDeepView/GetSymbolListResponse")]
		KCOMDataModel.DataModel.SYMBOL_PRIVATE[] GetSymbolList(string user_id);

		[OperationContract(Action = "urn:ServiceDeepView/GetPublicSymbolDeptList", ReplyAction = "urn:ServiceDeepView/GetPublicSymbolDeptListResponse")]
		string[] GetPublicSymbolDeptList();

		[OperationContract(Action = "urn:ServiceDeepView/GetPublicSymbolList", ReplyAction = "urn:ServiceDeepView/GetPublicSymbolListResponse")]
		KCOMDataModel.DataModel.SYMBOL_PUBLIC[] GetPublicSymbolList(string dept);

		[OperationContract(Action = "urn:ServiceDeepView/GetSymbolData", ReplyAction = "urn:ServiceDeepView/GetSymbolDataResponse")]
		string GetSymbolData(string id, int type);

		[OperationContract(Action = "urn:ServiceDeepView/GetSignData", ReplyAction = "urn:ServiceDeepView/GetSignDataResponse")]
		string GetSignData(string project_no, string user_id);

	}

}
