//------------------------------------------------------------------------------
// Entity classes and context of the project databases (one per project), in the shape the EDMX designer generates.
// The metadata (CIModel.csdl, CIModel.ssdl, CIModel.msl) is embedded in this assembly.
//------------------------------------------------------------------------------

using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmRelationshipAttribute("CIModel", "FK_DOCPAGE_DOCINFO", "DOCINFO", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(KCOMDataModel.DataModel.DOCINFO), "DOCPAGE", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(KCOMDataModel.DataModel.DOCPAGE), true)]
[assembly: EdmRelationshipAttribute("CIModel", "FK_MARKUP_INFO_DOCINFO", "DOCINFO", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(KCOMDataModel.DataModel.DOCINFO), "MARKUP_INFO", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(KCOMDataModel.DataModel.MARKUP_INFO), true)]
[assembly: EdmRelationshipAttribute("CIModel", "FK_MARKUP_INFO_VERSION_MARKUP_INFO", "MARKUP_INFO", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(KCOMDataModel.DataModel.MARKUP_INFO), "MARKUP_INFO_VERSION", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(KCOMDataModel.DataModel.MARKUP_INFO_VERSION), true)]
[assembly: EdmRelationshipAttribute("CIModel", "FK_MARKUP_DATA_MARKUP_INFO_VERSION", "MARKUP_INFO_VERSION", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(KCOMDataModel.DataModel.MARKUP_INFO_VERSION), "MARKUP_DATA", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(KCOMDataModel.DataModel.MARKUP_DATA), true)]

namespace KCOMDataModel.DataModel
{
    public partial class CIEntities : ObjectContext
    {
        static CIEntities()
        {
            EntitySchemaResources.Register();
            CharIndexFunction.Register();
        }

        public CIEntities(string connectionString) : base(connectionString, "CIEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public ObjectSet<DOCINFO> DOCINFO
        {
            get
            {
                if ((_DOCINFO == null))
                {
                    _DOCINFO = base.CreateObjectSet<DOCINFO>("DOCINFO");
                }
                return _DOCINFO;
            }
        }
        private ObjectSet<DOCINFO> _DOCINFO;

        public ObjectSet<DOCUMENT_ITEM> DOCUMENT_ITEM
        {
            get
            {
                if ((_DOCUMENT_ITEM == null))
                {
                    _DOCUMENT_ITEM = base.CreateObjectSet<DOCUMENT_ITEM>("DOCUMENT_ITEM");
                }
                return _DOCUMENT_ITEM;
            }
        }
        private ObjectSet<DOCUMENT_ITEM> _DOCUMENT_ITEM;

        public ObjectSet<MARKUP_INFO> MARKUP_INFO
        {
            get
            {
                if ((_MARKUP_INFO == null))
                {
                    _MARKUP_INFO = base.CreateObjectSet<MARKUP_INFO>("MARKUP_INFO");
                }
                return _MARKUP_INFO;
            }
        }
        private ObjectSet<MARKUP_INFO> _MARKUP_INFO;

        public ObjectSet<MARKUP_INFO_VERSION> MARKUP_INFO_VERSION
        {
            get
            {
                if ((_MARKUP_INFO_VERSION == null))
                {
                    _MARKUP_INFO_VERSION = base.CreateObjectSet<MARKUP_INFO_VERSION>("MARKUP_INFO_VERSION");
                }
                return _MARKUP_INFO_VERSION;
            }
        }
        private ObjectSet<MARKUP_INFO_VERSION> _MARKUP_INFO_VERSION;

        public ObjectSet<MARKUP_DATA> MARKUP_DATA
        {
            get
            {
                if ((_MARKUP_DATA == null))
                {
                    _MARKUP_DATA = base.CreateObjectSet<MARKUP_DATA>("MARKUP_DATA");
                }
                return _MARKUP_DATA;
            }
        }
        private ObjectSet<MARKUP_DATA> _MARKUP_DATA;

        public ObjectSet<MEMBER> MEMBER
        {
            get
            {
                if ((_MEMBER == null))
                {
                    _MEMBER = base.CreateObjectSet<MEMBER>("MEMBER");
                }
                return _MEMBER;
            }
        }
        private ObjectSet<MEMBER> _MEMBER;

        public ObjectSet<SIGN_INFO> SIGN_INFO
        {
            get
            {
                if ((_SIGN_INFO == null))
                {
                    _SIGN_INFO = base.CreateObjectSet<SIGN_INFO>("SIGN_INFO");
                }
                return _SIGN_INFO;
            }
        }
        private ObjectSet<SIGN_INFO> _SIGN_INFO;
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="DOCINFO")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DOCINFO : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.String _ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DOCUMENT_ID
        {
            get
            {
                return _DOCUMENT_ID;
            }
            set
            {
                ReportPropertyChanging("DOCUMENT_ID");
                _DOCUMENT_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DOCUMENT_ID");
            }
        }
        private global::System.String _DOCUMENT_ID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PAGE_COUNT
        {
            get
            {
                return _PAGE_COUNT;
            }
            set
            {
                ReportPropertyChanging("PAGE_COUNT");
                _PAGE_COUNT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PAGE_COUNT");
            }
        }
        private global::System.Int32 _PAGE_COUNT;

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("CIModel", "FK_DOCPAGE_DOCINFO", "DOCPAGE")]
        public EntityCollection<DOCPAGE> DOCPAGE
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DOCPAGE>("CIModel.FK_DOCPAGE_DOCINFO", "DOCPAGE");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DOCPAGE>("CIModel.FK_DOCPAGE_DOCINFO", "DOCPAGE", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("CIModel", "FK_MARKUP_INFO_DOCINFO", "MARKUP_INFO")]
        public EntityCollection<MARKUP_INFO> MARKUP_INFO
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MARKUP_INFO>("CIModel.FK_MARKUP_INFO_DOCINFO", "MARKUP_INFO");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MARKUP_INFO>("CIModel.FK_MARKUP_INFO_DOCINFO", "MARKUP_INFO", value);
                }
            }
        }
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="DOCPAGE")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DOCPAGE : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.String _ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DOCINFO_ID
        {
            get
            {
                return _DOCINFO_ID;
            }
            set
            {
                ReportPropertyChanging("DOCINFO_ID");
                _DOCINFO_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DOCINFO_ID");
            }
        }
        private global::System.String _DOCINFO_ID;
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="DOCUMENT_ITEM")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DOCUMENT_ITEM : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.String _ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DOCUMENT_ID
        {
            get
            {
                return _DOCUMENT_ID;
            }
            set
            {
                ReportPropertyChanging("DOCUMENT_ID");
                _DOCUMENT_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DOCUMENT_ID");
            }
        }
        private global::System.String _DOCUMENT_ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DOCUMENT_NO
        {
            get
            {
                return _DOCUMENT_NO;
            }
            set
            {
                ReportPropertyChanging("DOCUMENT_NO");
                _DOCUMENT_NO = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DOCUMENT_NO");
            }
        }
        private global::System.String _DOCUMENT_NO;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String REVISION
        {
            get
            {
                return _REVISION;
            }
            set
            {
                ReportPropertyChanging("REVISION");
                _REVISION = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("REVISION");
            }
        }
        private global::System.String _REVISION;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String GROUP_NO
        {
            get
            {
                return _GROUP_NO;
            }
            set
            {
                ReportPropertyChanging("GROUP_NO");
                _GROUP_NO = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("GROUP_NO");
            }
        }
        private global::System.String _GROUP_NO;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ORIGINAL_FILE
        {
            get
            {
                return _ORIGINAL_FILE;
            }
            set
            {
                ReportPropertyChanging("ORIGINAL_FILE");
                _ORIGINAL_FILE = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ORIGINAL_FILE");
            }
        }
        private global::System.String _ORIGINAL_FILE;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String RESULT_FILE
        {
            get
            {
                return _RESULT_FILE;
            }
            set
            {
                ReportPropertyChanging("RESULT_FILE");
                _RESULT_FILE = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RESULT_FILE");
            }
        }
        private global::System.String _RESULT_FILE;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String RESULT
        {
            get
            {
                return _RESULT;
            }
            set
            {
                ReportPropertyChanging("RESULT");
                _RESULT = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RESULT");
            }
        }
        private global::System.String _RESULT;
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="MARKUP_INFO")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class MARKUP_INFO : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.String _ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DOCINFO_ID
        {
            get
            {
                return _DOCINFO_ID;
            }
            set
            {
                ReportPropertyChanging("DOCINFO_ID");
                _DOCINFO_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DOCINFO_ID");
            }
        }
        private global::System.String _DOCINFO_ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String USER_ID
        {
            get
            {
                return _USER_ID;
            }
            set
            {
                ReportPropertyChanging("USER_ID");
                _USER_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("USER_ID");
            }
        }
        private global::System.String _USER_ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DESCRIPTION
        {
            get
            {
                return _DESCRIPTION;
            }
            set
            {
                ReportPropertyChanging("DESCRIPTION");
                _DESCRIPTION = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DESCRIPTION");
            }
        }
        private global::System.String _DESCRIPTION;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CREATE_TIME
        {
            get
            {
                return _CREATE_TIME;
            }
            set
            {
                ReportPropertyChanging("CREATE_TIME");
                _CREATE_TIME = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CREATE_TIME");
            }
        }
        private global::System.DateTime _CREATE_TIME;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CONSOLIDATE
        {
            get
            {
                return _CONSOLIDATE;
            }
            set
            {
                ReportPropertyChanging("CONSOLIDATE");
                _CONSOLIDATE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CONSOLIDATE");
            }
        }
        private global::System.Int32 _CONSOLIDATE;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 AVOID_CONSOLIDATE
        {
            get
            {
                return _AVOID_CONSOLIDATE;
            }
            set
            {
                ReportPropertyChanging("AVOID_CONSOLIDATE");
                _AVOID_CONSOLIDATE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AVOID_CONSOLIDATE");
            }
        }
        private global::System.Int32 _AVOID_CONSOLIDATE;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PART_CONSOLIDATE
        {
            get
            {
                return _PART_CONSOLIDATE;
            }
            set
            {
                ReportPropertyChanging("PART_CONSOLIDATE");
                _PART_CONSOLIDATE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PART_CONSOLIDATE");
            }
        }
        private global::System.Int32 _PART_CONSOLIDATE;

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("CIModel", "FK_MARKUP_INFO_VERSION_MARKUP_INFO", "MARKUP_INFO_VERSION")]
        public EntityCollection<MARKUP_INFO_VERSION> MARKUP_INFO_VERSION
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MARKUP_INFO_VERSION>("CIModel.FK_MARKUP_INFO_VERSION_MARKUP_INFO", "MARKUP_INFO_VERSION");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MARKUP_INFO_VERSION>("CIModel.FK_MARKUP_INFO_VERSION_MARKUP_INFO", "MARKUP_INFO_VERSION", value);
                }
            }
        }
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="MARKUP_INFO_VERSION")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class MARKUP_INFO_VERSION : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.String _ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String MARKUPINFO_ID
        {
            get
            {
                return _MARKUPINFO_ID;
            }
            set
            {
                ReportPropertyChanging("MARKUPINFO_ID");
                _MARKUPINFO_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MARKUPINFO_ID");
            }
        }
        private global::System.String _MARKUPINFO_ID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CREATE_DATE
        {
            get
            {
                return _CREATE_DATE;
            }
            set
            {
                ReportPropertyChanging("CREATE_DATE");
                _CREATE_DATE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CREATE_DATE");
            }
        }
        private global::System.DateTime _CREATE_DATE;

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("CIModel", "FK_MARKUP_DATA_MARKUP_INFO_VERSION", "MARKUP_DATA")]
        public EntityCollection<MARKUP_DATA> MARKUP_DATA
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MARKUP_DATA>("CIModel.FK_MARKUP_DATA_MARKUP_INFO_VERSION", "MARKUP_DATA");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MARKUP_DATA>("CIModel.FK_MARKUP_DATA_MARKUP_INFO_VERSION", "MARKUP_DATA", value);
                }
            }
        }
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="MARKUP_DATA")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class MARKUP_DATA : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.String _ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String MARKUPINFO_VERSION_ID
        {
            get
            {
                return _MARKUPINFO_VERSION_ID;
            }
            set
            {
                ReportPropertyChanging("MARKUPINFO_VERSION_ID");
                _MARKUPINFO_VERSION_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MARKUPINFO_VERSION_ID");
            }
        }
        private global::System.String _MARKUPINFO_VERSION_ID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PAGENUMBER
        {
            get
            {
                return _PAGENUMBER;
            }
            set
            {
                ReportPropertyChanging("PAGENUMBER");
                _PAGENUMBER = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PAGENUMBER");
            }
        }
        private global::System.Int32 _PAGENUMBER;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DATA
        {
            get
            {
                return _DATA;
            }
            set
            {
                ReportPropertyChanging("DATA");
                _DATA = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DATA");
            }
        }
        private global::System.String _DATA;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 DATA_TYPE
        {
            get
            {
                return _DATA_TYPE;
            }
            set
            {
                ReportPropertyChanging("DATA_TYPE");
                _DATA_TYPE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DATA_TYPE");
            }
        }
        private global::System.Int32 _DATA_TYPE;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SYMBOL_ID
        {
            get
            {
                return _SYMBOL_ID;
            }
            set
            {
                ReportPropertyChanging("SYMBOL_ID");
                _SYMBOL_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SYMBOL_ID");
            }
        }
        private global::System.String _SYMBOL_ID;
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="MEMBER")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class MEMBER : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.String _ID;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String NAME
        {
            get
            {
                return _NAME;
            }
            set
            {
                ReportPropertyChanging("NAME");
                _NAME = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("NAME");
            }
        }
        private global::System.String _NAME;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DEPARTMENT
        {
            get
            {
                return _DEPARTMENT;
            }
            set
            {
                ReportPropertyChanging("DEPARTMENT");
                _DEPARTMENT = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DEPARTMENT");
            }
        }
        private global::System.String _DEPARTMENT;
    }

    [EdmEntityTypeAttribute(NamespaceName="CIModel", Name="SIGN_INFO")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class SIGN_INFO : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String MEMBER_USER_ID
        {
            get
            {
                return _MEMBER_USER_ID;
            }
            set
            {
                if (_MEMBER_USER_ID != value)
                {
                    ReportPropertyChanging("MEMBER_USER_ID");
                    _MEMBER_USER_ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("MEMBER_USER_ID");
                }
            }
        }
        private global::System.String _MEMBER_USER_ID;

        /// <summary>The member's signature image as Base64 text.</summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SIGN_STR
        {
            get
            {
                return _SIGN_STR;
            }
            set
            {
                ReportPropertyChanging("SIGN_STR");
                _SIGN_STR = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SIGN_STR");
            }
        }
        private global::System.String _SIGN_STR;
    }
}
