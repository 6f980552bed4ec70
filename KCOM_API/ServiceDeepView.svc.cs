/*
 * Serves document-review data from two databases: a shared KCOM database reached through
 * KCOMConnectionString and a per-project CI database picked by ProjectCIConnectString(projectNo).
 * Most operations open a short-lived entity context, query by document, markup or user id, shape
 * the rows into result objects, and return null, false or an empty list when nothing matches.
 * SetFinalPDF is the one multi-step flow: it reads the page count from the project database,
 * inserts a FINAL_PDF row in the shared database, then calls a remote object over a TCP remoting
 * channel under the same generated id. Many methods force a full GC.Collect(2) in their finally
 * block.
 */
using IFinalPDF;
using IKCOM;
using KCOMDataModel.Common;
using KCOMDataModel.DataModel;
using MARKUS;
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;

namespace KCOM_API
{
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    [System.ServiceModel.ServiceContract(Namespace = "")]
    // 참고: [리팩터링] 메뉴에서 "이름 바꾸기" 명령을 사용하여 코드, svc 및 config 파일에서 클래스 이름 "ServiceDeepView"를 변경할 수 있습니다.
    public class ServiceDeepView : System.Web.Services.WebService
    {
        /// <summary>
        /// Holds the name of the TCP channel that SetFinalPDF registered or found, kept on the
        /// service instance after the call.
        /// </summary>
        private string _ChanID = null;
        /// <summary>
        /// SetFinalPDF declares a local of the same name, so the channel it registers and
        /// unregisters goes through that local rather than this field.
        /// </summary>
        TcpChannel chan = null;

        /// <summary>
        /// Reads every SystemInfo property once, then takes the Url and Port entries from that list
        /// in memory. A missing entry leaves its field unset, and any exception is traced and
        /// turned into a null result.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public KCOM_SystemInfo GetSystemData()
        {
            try
            {
                using (var entity = new KCOMEntities(ConnectStringBuilder.KCOMConnectionString().ToString()))
                {
                    List<PROPERTIES> data = entity.PROPERTIES.Where(i => i.TYPE == "SystemInfo").ToList();
                    KCOM_SystemInfo sys = new KCOM_SystemInfo();
                    var item = data.Where(i => i.PROPERTY == "Url").FirstOrDefault();
                    if (item != null)
                    {
                        sys.HostName = item.VALUE;
                    }

                    item = data.Where(i => i.PROPERTY == "Port").FirstOrDefault();
                    if (item != null)
                    {
                        sys.HostPort = item.VALUE;
                    }

                    return sys;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetSystemData Error : " + ex);
                return null;
            }
        }
        /// <summary>
        /// Builds a short id: up to 10 base64 characters of 16 random bytes, followed by the
        /// current UTC tick count in lowercase hex.
        /// </summary>
        private static string shortGuid()
        {
            var bytes = new byte[16];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            // Guid(byte[]) followed by ToByteArray gives back the same 16 bytes, so the base64
            // text encodes the random bytes directly.
            var guid = new Guid(bytes);

            // Base64 of 16 bytes is 24 characters. Taking the first 10 and dropping '/' and '+'
            // leaves only letters and digits, so the prefix can be shorter than 10.
            var base64 = Convert.ToBase64String(guid.ToByteArray()).Substring(0, 10).Replace("/", "").Replace("+", "");

            var ticks = DateTime.UtcNow.Ticks;

            // The tick suffix makes ids created at different ticks differ even when the random
            // prefixes match; for example, 255 ticks would print as "ff".
            return base64 + ticks.ToString("x");
        }

        /// <summary>
        /// Builds a tile path for each page and passes the files through CompareLib in order:
        /// conversion, image comparison, then bound-box extraction. Each step takes the path
        /// returned by the one before. There is no catch here, so a non-numeric item id's
        /// FormatException, or any CompareLib error, reaches the caller.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<Rect> GetCompareRect(string projectNo, string originDocItem_ID, string targetDocItem_ID, string originPageNo, string targetPageNo)
        {
            // The middle folder is the item id integer-divided by 100. For example, project "P1",
            // item "12345" and page "3" give TileSourceUrl + "P1_Tile/123/12345/3.cmp".
            string tilePath1 = string.Format(System.Configuration.ConfigurationManager.AppSettings["TileSourceUrl"] + "{0}_Tile/{1}/{2}/{3}.cmp", projectNo, Convert.ToInt32(originDocItem_ID) / 100, originDocItem_ID, originPageNo);
            string tilePath2 = string.Format(System.Configuration.ConfigurationManager.AppSettings["TileSourceUrl"] + "{0}_Tile/{1}/{2}/{3}.cmp", projectNo, Convert.ToInt32(targetDocItem_ID) / 100, targetDocItem_ID, targetPageNo);

            CompareLib compare = new CompareLib();

            string sourceFilePath1 = compare.ChangeCmpUrlToPng_File(tilePath1);
            string sourceFilePath2 = compare.ChangeCmpUrlToPng_File(tilePath2);

            string diffFile = compare.ImageCompare_File(sourceFilePath1, sourceFilePath2);
            List<Rect> boundBoxInImage = compare.GetBoundBoxInImage(diffFile);
            return boundBoxInImage;
        }

        [System.ServiceModel.OperationContract]
        public FinalPDFResult SetFinalPDF(string ProjectNo, string DocInfoID, string MarkupInfoID, string CreateUserID)
        {
            FinalPDFResult result=new FinalPDFResult();
            IFinalPDF.RemFinalPDFObject rem = null;
            TcpChannel chan = null;

            try
            {
                // The id is generated first so that the same value is stored in FINAL_PDF.ID and
                // passed to the remote call.
                string FinalID = shortGuid();
                // -1 marks the page count as not yet known. If a document is found with PAGE_COUNT
                // 0 or less, nothing is inserted and the default result is returned.
                int TotalPage = -1;
                string DocumentID;

                using (var entity = new CIEntities(KCOMDataModel.Common.ConnectStringBuilder.ProjectCIConnectString(ProjectNo).ToString()))
                {
                    // The query is not materialised, so Count() and each First() run as separate
                    // database queries.
                    var docInfo = entity.DOCINFO.Where(info=>info.ID==DocInfoID);
                    if (docInfo.Count() > 0)
                    {
                        TotalPage = docInfo.First().PAGE_COUNT;
                        DocumentID = docInfo.First().DOCUMENT_ID;
                    }
                    else
                    {
                        // An unknown DocInfoID returns before anything is written to the shared
                        // database.
                        result.Status = FinalStatus.Error;
                        result.Exception = "페이지 정보를 가져올 수 없습니다.";
                        return result;
                    }
                }

                if (TotalPage > 0)
                {
                    FINAL_PDF final = new FINAL_PDF();
                    {
                        final.ID = FinalID;
                        final.PROJECT_NO = ProjectNo;
                        final.DOCINFO_ID = DocInfoID;
                        final.DOCUMENT_ID = DocumentID;
                        final.MARKUPINFO_ID = MarkupInfoID;
                        final.CREATE_USER_ID = CreateUserID;
                        final.TOTAL_PAGE = TotalPage;
                        final.CREATE_DATETIME = DateTime.Now;
                        // The row is saved with Normal status. The status reported to the caller
                        // becomes Waitting only after the remote call returns.
                        final.STATUS = (int)FinalStatus.Normal;
                    }

                    using (var entity = new KCOMEntities(ConnectStringBuilder.KCOMConnectionString().ToString()))
                    {
                        entity.AddToFINAL_PDF(final);
                        // The FINAL_PDF row is saved before the remote object is contacted.
                        entity.SaveChanges(SaveOptions.AcceptAllChangesAfterSave);
                    }
                    // A TcpChannel built with the default constructor is named "tcp", which is the
                    // name looked up here. An existing channel is reused and left registered. Only
                    // a channel created in this call is assigned to the local chan, and only that
                    // one is unregistered in finally.
                    var registeredChannel = ChannelServices.GetChannel("tcp");
                    if (registeredChannel == null)
                    {
                        chan = new TcpChannel();
                        this._ChanID = chan.ChannelName;
                        ChannelServices.RegisterChannel(chan, false);
                    }
                    else
                    {
                        this._ChanID = registeredChannel.ChannelName;
                    }
                    using (var entity = new KCOMEntities(ConnectStringBuilder.KCOMConnectionString().ToString()))
                    {
                        // Activator.GetObject only builds a proxy for the FinalPDFServerUrl
                        // address and does not connect. A connection failure therefore surfaces at
                        // rem.SetFinalPDF, usually as a SocketException.
                        rem = (IFinalPDF.RemFinalPDFObject)Activator.GetObject(typeof(IFinalPDF.RemFinalPDFObject), System.Configuration.ConfigurationManager.AppSettings["FinalPDFServerUrl"]);
                    }

                    // The remote result replaces the local one, then its FinalID and Status are
                    // overwritten here.
                    result = rem.SetFinalPDF(ProjectNo, FinalID);
                    result.FinalID = FinalID;
                    result.Status = FinalStatus.Waitting;
                }
            }
            catch (Exception ex) 
            {
                result.Status = FinalStatus.Error;
                // The exact type is compared, so only a SocketException itself gets the fixed
                // message; any other exception passes its own Message through.
                if(ex.GetType()==typeof(System.Net.Sockets.SocketException))
                    result.Exception = "Final Server Not Connection";
                else
                    result.Exception = ex.Message;
            }
            finally 
            {
                // Unregisters the channel only if this call created it, then forces a full
                // collection.
                rem = null;
                if(chan != null)
                    ChannelServices.UnregisterChannel(chan);
                GC.Collect(2);
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the document's DOCPAGE row count equals its PAGE_COUNT; for
        /// example, 7 pages stored against PAGE_COUNT 10 gives false. An unknown document id also
        /// gives false.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public bool GetConversionState(KCOM_BasicParam param)
        {
            using (var entity = new CIEntities(KCOMDataModel.Common.ConnectStringBuilder.ProjectCIConnectString(param.projectNo).ToString()))
            {
                DOCINFO doc = entity.DOCINFO.Where(data => data.DOCUMENT_ID == param.documentID).FirstOrDefault();
                if (doc != null)
                {
                    int PageEA = doc.DOCPAGE.Where(data => data.DOCINFO_ID == doc.ID).Count();

                    if (doc.PAGE_COUNT == PageEA)
                    {
                        return true;
                    }
                    else
                    {
                        using var kcomentity = new KCOMEntities(ConnectStringBuilder.KCOMConnectionString().ToString());
                        var ConList = kcomentity.CONVERTER_DOC.Where(data => data.PROJECT_NO == param.projectNo && data.DOCUMENT_ID == param.documentID && data.TOTAL_PAGE != doc.PAGE_COUNT).ToList();

                        if (ConList == null)
                        {
                            return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists every DOCUMENT_ITEM that shares the document number vpNo. It marks the row whose
        /// DOCUMENT_ID equals DocumentId as not sync-possible and all the others as possible.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<VPRevision> GetVPRevisionHistory(string ProjectNo, string vpNo, string DocumentId)
        {
            List<VPRevision> result = new List<VPRevision>();
            try
            {
                using (var entity = new CIEntities(KCOMDataModel.Common.ConnectStringBuilder.ProjectCIConnectString(ProjectNo).ToString()))
                {
                    var reItems = entity.DOCUMENT_ITEM.Where(docitem => docitem.DOCUMENT_NO == vpNo).Select(docitem => new VPRevision { RevNo = docitem.REVISION, GroupNo = docitem.GROUP_NO, FROM_VENDOR = docitem.ORIGINAL_FILE, DOCUMENT_ID = docitem.DOCUMENT_ID, TO_VENDOR = docitem.RESULT_FILE, RESULT = docitem.RESULT, IsSyncPossible = docitem.DOCUMENT_ID == DocumentId ? false : true });
                    result = reItems.ToList();
                    // Sorting runs in memory after ToList so that GroupNo can be parsed as an
                    // integer. Parsing puts "10" ahead of "9" in descending order, where a string
                    // sort would not. A non-numeric GroupNo throws FormatException, which the
                    // catch passes on to the caller.
                    result = result.OrderByDescending(r => Convert.ToInt32(r.GroupNo)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                GC.Collect(2);
            }
            return result;
        }

        /// <summary>
        /// Returns the first DOCINFO for the document id, or null when there is none or on error.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public DOCINFO GetDocInfo(KCOM_BasicParam param)
        {
            DOCINFO result = null;
            try
            {
                CIEntities entity = new CIEntities(ConnectStringBuilder.ProjectCIConnectString(param.projectNo).ToString());
                var docList = entity.DOCINFO.Where(doc => doc.DOCUMENT_ID == param.documentID);
                if (docList.Count() > 0)
                {
                    result = docList.First();
                    // No SaveChanges follows, so clearing the collection changes only the returned
                    // object, not the stored markups.
                    result.MARKUP_INFO.Clear();
                }
                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetDocInfo Error : " + ex);
            }
            finally
            {
                GC.Collect(2);
            }
            return null;
        }

        /// <summary>
        /// The check runs as part of the query. For example, PROPERTY "a,b,c" is wrapped to
        /// ",a,b,c,", which contains ",b," for user "b" but not ",ab," for user "ab".
        /// </summary>
        [System.ServiceModel.OperationContract]
        public bool GetCheckSystemAdmin(string UserID)
        {
            KCOMDataModel.DataModel.PROPERTIES msProperties;

            using (var entity = new KCOMEntities(ConnectStringBuilder.KCOMConnectionString().ToString()))
            {
                // The administrator entry is a comma-separated list of user ids; only a whole id matches.
                msProperties = entity.PROPERTIES.Where(data => data.TYPE == "Administrator" && ("," + data.PROPERTY + ",").Contains("," + UserID + ",")).FirstOrDefault();

                if (msProperties != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first DOCUMENT_ITEM for the document id, or null when none exists or the
        /// query fails.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public DOCUMENT_ITEM GetDocumentItemInfo(KCOM_BasicParam param)
        {
            DOCUMENT_ITEM result = null;
            try
            {
                // The using declaration disposes the context when the method returns, after the
                // item has already been read.
                using var entity = new CIEntities(ConnectStringBuilder.ProjectCIConnectString(param.projectNo).ToString());
                var item = entity.DOCUMENT_ITEM.Where(data => data.DOCUMENT_ID == param.documentID);
                if (item.Count() > 0)
                {
                    result = item.First();
                    return result;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetVendorItemInfo Error : " + ex);
            }

            return result;
        }

        /// <summary>
        /// Returns the id of the newest MARKUP_INFO_VERSION by CREATE_DATE, or null when the item
        /// is null or has no versions.
        /// </summary>
        public string UserGO(KCOMDataModel.DataModel.MARKUP_INFO item)
        {
            if (item != null)
            {
                return item.MARKUP_INFO_VERSION.OrderByDescending(data => data.CREATE_DATE).FirstOrDefault()?.ID;
            }
            else
                return null;
        }

        /// <summary>
        /// For one DOCINFO id, builds an item for each markup, newest first, with its latest
        /// version id. It then attaches that version's markup data ordered by page, fills in member
        /// name and department, and assigns a display colour.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<MarkupInfoItem> GetMarkupInfoItems(string ProjectNo, string DocInfoId)
        {
            List<MarkupInfoItem> result = new List<MarkupInfoItem>();

            try
            {
                using (var entity = new CIEntities(KCOMDataModel.Common.ConnectStringBuilder.ProjectCIConnectString(ProjectNo).ToString()))
                {
                    // Markups are loaded first, so the projection below runs in memory and reads
                    // each markup's versions through the still-open context.
                    var list = entity.MARKUP_INFO.Where(data => data.DOCINFO_ID == DocInfoId).ToList();
                    // A markup with no versions gets a null MarkupVersionID.
                    var items = list.OrderByDescending(markup => markup.CREATE_TIME).Select(markup => new MarkupInfoItem { MarkupInfoID = markup.ID, UserID = markup.USER_ID, MarkupVersionID = markup.MARKUP_INFO_VERSION.Count() == 0 ? null : markup.MARKUP_INFO_VERSION.OrderByDescending(data=>data.CREATE_DATE).FirstOrDefault().ID, CreateTime = markup.CREATE_TIME, Consolidate = markup.CONSOLIDATE, Description = markup.DESCRIPTION, AvoidConsolidate = markup.AVOID_CONSOLIDATE, PartConsolidate = markup.PART_CONSOLIDATE });

                    if (items.Count() > 0)
                    {
                        result = items.ToList();
                    }

                    // Runs one MARKUP_DATA query for each markup, ordered by PAGENUMBER.
                    result.ForEach(r =>
                    {
                        var dataInfo = entity.MARKUP_DATA.Where(markupData => markupData.MARKUPINFO_VERSION_ID == r.MarkupVersionID).OrderBy(markupData => markupData.PAGENUMBER).Select(markupData => new MarkupItem
                        {
                            ID = markupData.ID,
                            PageNumber = markupData.PAGENUMBER,
                            Data = markupData.DATA,
                            Data_Type = markupData.DATA_TYPE
                        });

                        r.MarkupList = dataInfo.ToList();
                    });

                    // Colours are drawn at random from the DisplayColor palette, and each one is
                    // removed once used. Two markups share a palette colour only after the palette
                    // runs out, at which point fully random colours follow.
                    List<PROPERTIES> ColorItem = new List<PROPERTIES>();
                    Random random = new Random();

                    using (var kEntity = new KCOMEntities(KCOMDataModel.Common.ConnectStringBuilder.KCOMConnectionString().ToString()))
                    {
                        ColorItem = kEntity.PROPERTIES.Where(property => property.TYPE == "DisplayColor").ToList();
                    }

                    foreach (var item in result)
                    {
                        // A user id with no MEMBER row leaves UserName and Depatment unset.
                        var members = entity.MEMBER.Where(member => member.ID == item.UserID);
                        if (members.Count() > 0)
                        {
                            item.UserName = members.First().NAME;
                            item.Depatment = members.First().DEPARTMENT;
                        }
                        if (ColorItem.Count > 0)
                        {
                            // The upper bound of Next is exclusive, so the index stays inside the
                            // list. A palette VALUE of "FF0000" becomes "#FFFF0000".
                            int index = random.Next(0, ColorItem.Count());
                            item.DisplayColor = "#FF" + ColorItem[index].VALUE;
                            ColorItem.Remove(ColorItem[index]);
                        }
                        else
                        {
                            // Next(0x1000000) yields 0 to 0xFFFFFF, and X6 pads to six hex digits;
                            // for example, 255 becomes "#FF0000FF".
                            int argb = random.Next(0xFFFFFF + 1);
                            item.DisplayColor = String.Format("#FF{0:X6}", argb);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On failure, returns whatever result holds at that point: the empty list, or the
                // partly filled one.
                Debug.WriteLine(this.GetType().ToString() + " " + e);
                return result;
            }
            finally
            {
                GC.Collect(2);
            }

            return result;
        }



        /// <summary>
        /// Works like GetMarkupInfoItems, but DocInfoId is matched against DOCINFO.DOCUMENT_ID and
        /// resolved to DOCINFO.ID first. Only markups owned by currentUser, or those with
        /// CONSOLIDATE equal to 1, are kept.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<MarkupInfoItem> GetSyncMarkupInfoItems(string ProjectNo, string DocInfoId, string currentUser)
        {
            List<MarkupInfoItem> result = new List<MarkupInfoItem>();

            try
            {
                using (var entity = new CIEntities(KCOMDataModel.Common.ConnectStringBuilder.ProjectCIConnectString(ProjectNo).ToString()))
                {
                    var docItem = entity.DOCINFO.Where(data => data.DOCUMENT_ID == DocInfoId).FirstOrDefault();
                    if (docItem == null)
                    {
                        // An unknown document returns null rather than an empty list.
                        return null;
                    }
                    var list = entity.MARKUP_INFO.Where(data => data.DOCINFO_ID == docItem.ID).ToList();
                    // The owner-or-consolidated filter runs in memory on the loaded markups,
                    // before the newest-first ordering.
                    var items = list.Where(markup=>markup.USER_ID==currentUser || markup.CONSOLIDATE == 1).OrderByDescending(markup => markup.CREATE_TIME).Select(markup => new MarkupInfoItem { MarkupInfoID = markup.ID, UserID = markup.USER_ID, MarkupVersionID = markup.MARKUP_INFO_VERSION.Count() == 0 ? null : markup.MARKUP_INFO_VERSION.OrderByDescending(data=>data.CREATE_DATE).FirstOrDefault().ID, CreateTime = markup.CREATE_TIME, Consolidate = markup.CONSOLIDATE, Description = markup.DESCRIPTION, AvoidConsolidate = markup.AVOID_CONSOLIDATE, PartConsolidate = markup.PART_CONSOLIDATE });

                    if (items.Count() > 0)
                    {
                        result = items.ToList();
                    }

                    result.ForEach(r =>
                    {
                        // Each MARKUP_DATA lookup is its own query, ordered by PAGENUMBER.
                        var dataInfo = entity.MARKUP_DATA.Where(markupData => markupData.MARKUPINFO_VERSION_ID == r.MarkupVersionID).OrderBy(markupData => markupData.PAGENUMBER).Select(markupData => new MarkupItem
                        {
                            ID = markupData.ID,
                            PageNumber = markupData.PAGENUMBER,
                            Data = markupData.DATA,
                            Data_Type = markupData.DATA_TYPE
                        });

                        r.MarkupList = dataInfo.ToList();
                    });

                    List<PROPERTIES> ColorItem = new List<PROPERTIES>();
                    Random random = new Random();

                    using (var kEntity = new KCOMEntities(KCOMDataModel.Common.ConnectStringBuilder.KCOMConnectionString().ToString()))
                    {
                        ColorItem = kEntity.PROPERTIES.Where(property => property.TYPE == "DisplayColor").ToList();
                    }

                    foreach (var item in result)
                    {
                        var members = entity.MEMBER.Where(member => member.ID == item.UserID);
                        if (members.Count() > 0)
                        {
                            item.UserName = members.First().NAME;
                            item.Depatment = members.First().DEPARTMENT;
                        }
                        // Uses the same palette draw as GetMarkupInfoItems, and a new Random each
                        // call means colours can differ between calls for the same document.
                        if (ColorItem.Count > 0)
                        {
                            int index = random.Next(0, ColorItem.Count());
                            item.DisplayColor = "#FF" + ColorItem[index].VALUE;
                            ColorItem.Remove(ColorItem[index]);
                        }
                        else
                        {
                            int argb = random.Next(0xFFFFFF + 1);
                            item.DisplayColor = String.Format("#FF{0:X6}", argb);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On failure, returns the list as far as it was filled.
                Debug.WriteLine(this.GetType().ToString() + " " + e);
                return result;
            }
            finally
            {
                GC.Collect(2);
            }

            return result;
        }

        /// <summary>
        /// Finds the first DeptName entry whose VALUE occurs inside UserDept, then returns the
        /// VALUE of every property with the same PROPERTY key. For example, UserDept "Plant Design
        /// Team" matches VALUE "Design", and all values under that entry's key are returned.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<string> GetDeptData(string UserDept)
        {
            List<string> result = new List<string>();
            try
            {
                using var entity = new KCOMEntities(ConnectStringBuilder.KCOMConnectionString().ToString());
                var deptEntry = entity.PROPERTIES.Where(dept => dept.TYPE == "DeptName" && UserDept.Contains(dept.VALUE)).FirstOrDefault();
                if (deptEntry != null)
                {
                    // This query filters on the PROPERTY key only, not on TYPE.
                    result = entity.PROPERTIES.Where(dept => dept.PROPERTY == deptEntry.PROPERTY).Select(dept => dept.VALUE).ToList();
                    return result;
                }
                else
                {
                    // No matching department returns null, while an exception falls through and
                    // returns the empty list.
                    return null;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
            finally
            {
                GC.Collect(2);
            }

            return result;
        }

        /// <summary>
        /// Deletes a markup from the bottom up: each version's data rows, then the version, then
        /// the markup itself. Returns false when the markup is not found or a step throws.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public bool DeleteMarkup(string ProjectNo, string MarkupInfoID)
        {
            bool result = false;
            try
            {
                using (var Entity = new CIEntities(KCOMDataModel.Common.ConnectStringBuilder.ProjectCIConnectString(ProjectNo).ToString()))
                {
                    var markup = Entity.MARKUP_INFO.Where(root => root.ID == MarkupInfoID).FirstOrDefault();
                    if (markup == null)
                    {
                        return false;
                    }

                    // ToList copies each collection before deleting, because DeleteObject removes
                    // items from the navigation collections being walked.
                    markup.MARKUP_INFO_VERSION.ToList().ForEach(version =>{
                        version.MARKUP_DATA.ToList().ForEach(data =>{
                            Entity.MARKUP_DATA.DeleteObject(data);
                            // Each deletion is saved on its own, so if a later step fails, the
                            // rows already saved stay deleted.
                            Entity.SaveChanges();
                        });

                        Entity.MARKUP_INFO_VERSION.DeleteObject(version);
                        Entity.SaveChanges();
                    });

                    Entity.MARKUP_INFO.DeleteObject(markup);
                    Entity.SaveChanges();
                }

                result = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "SaveMarkup");
            }
            finally
            {
                GC.Collect(2);
            }

            return result;

        }

        /// <summary>
        /// Returns the SIGN_STR of the first SIGN_INFO row for the user in this project, or null
        /// when there is none or the query fails.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public string GetSignData(string project_no, string user_id)
        {
            string result = null;
            try
            {
                using (var entity = new CIEntities(KCOMDataModel.Common.ConnectStringBuilder.ProjectCIConnectString(project_no).ToString()))
                {
                    var sign = entity.SIGN_INFO.Where(info => info.MEMBER_USER_ID == user_id).FirstOrDefault();
                    if (sign != null)
                    {
                        result = sign.SIGN_STR;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetSignData Error : " + ex);
            }
            finally
            {
                GC.Collect(2);
            }

            return result;
        }
    }
}
