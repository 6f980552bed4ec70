/*
 * Data shapes for showing markups: per-user colour info, pages that hold colour assignments by
 * markup ID, and a per-user markup-info record that carries its MarkupItem list. The last two
 * classes only wrap lists of department colour types from KCOMDataModel.
 */
using System;
using System.Collections.Generic;
using KCOMDataModel.DataModel;

namespace IKCOM
{
    public class DisplayColorInfo
    {
        public string UserID { get; set; }
        public string DisplayColor { get; set; }
        public string Department { get; set; }
        public string UserName { get; set; }
    }


    public class MarkupPageItem
    {
        public MarkupPageItem()
        {
            // Starts with an empty list so callers can add items without a null check; MarkupList
            // below gets no such default and stays null until set.
            DisplayColorItems = new List<SetColorMarkupItem>();
        }

        public int PageNumber { get; set; }

        public List<SetColorMarkupItem> DisplayColorItems { get; set; }
    }

    public class SetColorMarkupItem
    {
        public string markupID { get; set; }
        public string DisplayColor { get; set; }
        /// <summary>
        /// Page repeats the page number on each item, apart from the containing MarkupPageItem's
        /// PageNumber, and nothing here keeps the two in step.
        /// </summary>
        public int Page { get; set; }
    }


    public class MarkupInfoItem
    {
        public string MarkupInfoID { get; set; }
        public int PageCount { get; set; }
        public string MarkupVersionID { get; set; }    

        public string UserID { get; set; }
        public string UserName { get; set; }
        public string Depatment { get; set; }
        public string Description { get; set; }
        public string DisplayColor { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
        public int Consolidate { get; set; }
        public Boolean userDelete { get; set; }

        public List<MarkupItem> MarkupList { get; set; }

        public int AvoidConsolidate { get; set; }
        public int PartConsolidate { get; set; }
        public bool IsPreviewUser { get; set; }

    }

    public class _MemberDeptColors
    {
        public List<MEMBER_DEPT_COLOR> _memberDeptColors { get; set; }
    }
    public class _MemberDeptColorsInfo
    {
        public List<MEMBER_DEPT_COLORINFO> _memberDeptColorsInfo { get; set; }
    }
}
