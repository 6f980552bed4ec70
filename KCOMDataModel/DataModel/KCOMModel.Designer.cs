//------------------------------------------------------------------------------
// Entity classes and context of the system database, in the shape the EDMX designer generates.
// The metadata (KCOMModel.csdl, KCOMModel.ssdl, KCOMModel.msl) is embedded in this assembly.
//------------------------------------------------------------------------------

using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmSchemaAttribute()]

namespace KCOMDataModel.DataModel
{
    public partial class KCOMEntities : ObjectContext
    {
        static KCOMEntities()
        {
            EntitySchemaResources.Register();
            CharIndexFunction.Register();
        }

        public KCOMEntities(string connectionString) : base(connectionString, "KCOMEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public ObjectSet<PROPERTIES> PROPERTIES
        {
            get
            {
                if ((_PROPERTIES == null))
                {
                    _PROPERTIES = base.CreateObjectSet<PROPERTIES>("PROPERTIES");
                }
                return _PROPERTIES;
            }
        }
        private ObjectSet<PROPERTIES> _PROPERTIES;

        public ObjectSet<FINAL_PDF> FINAL_PDF
        {
            get
            {
                if ((_FINAL_PDF == null))
                {
                    _FINAL_PDF = base.CreateObjectSet<FINAL_PDF>("FINAL_PDF");
                }
                return _FINAL_PDF;
            }
        }
        private ObjectSet<FINAL_PDF> _FINAL_PDF;

        public ObjectSet<CONVERTER_DOC> CONVERTER_DOC
        {
            get
            {
                if ((_CONVERTER_DOC == null))
                {
                    _CONVERTER_DOC = base.CreateObjectSet<CONVERTER_DOC>("CONVERTER_DOC");
                }
                return _CONVERTER_DOC;
            }
        }
        private ObjectSet<CONVERTER_DOC> _CONVERTER_DOC;

        public void AddToFINAL_PDF(FINAL_PDF final_pdf)
        {
            base.AddObject("FINAL_PDF", final_pdf);
        }
    }

    [EdmEntityTypeAttribute(NamespaceName="KCOMModel", Name="PROPERTIES")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PROPERTIES : EntityObject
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
        public global::System.String TYPE
        {
            get
            {
                return _TYPE;
            }
            set
            {
                ReportPropertyChanging("TYPE");
                _TYPE = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TYPE");
            }
        }
        private global::System.String _TYPE;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PROPERTY
        {
            get
            {
                return _PROPERTY;
            }
            set
            {
                ReportPropertyChanging("PROPERTY");
                _PROPERTY = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PROPERTY");
            }
        }
        private global::System.String _PROPERTY;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String VALUE
        {
            get
            {
                return _VALUE;
            }
            set
            {
                ReportPropertyChanging("VALUE");
                _VALUE = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("VALUE");
            }
        }
        private global::System.String _VALUE;
    }

    [EdmEntityTypeAttribute(NamespaceName="KCOMModel", Name="FINAL_PDF")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class FINAL_PDF : EntityObject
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
        public global::System.String PROJECT_NO
        {
            get
            {
                return _PROJECT_NO;
            }
            set
            {
                ReportPropertyChanging("PROJECT_NO");
                _PROJECT_NO = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PROJECT_NO");
            }
        }
        private global::System.String _PROJECT_NO;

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

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CREATE_USER_ID
        {
            get
            {
                return _CREATE_USER_ID;
            }
            set
            {
                ReportPropertyChanging("CREATE_USER_ID");
                _CREATE_USER_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CREATE_USER_ID");
            }
        }
        private global::System.String _CREATE_USER_ID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TOTAL_PAGE
        {
            get
            {
                return _TOTAL_PAGE;
            }
            set
            {
                ReportPropertyChanging("TOTAL_PAGE");
                _TOTAL_PAGE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOTAL_PAGE");
            }
        }
        private global::System.Int32 _TOTAL_PAGE;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CREATE_DATETIME
        {
            get
            {
                return _CREATE_DATETIME;
            }
            set
            {
                ReportPropertyChanging("CREATE_DATETIME");
                _CREATE_DATETIME = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CREATE_DATETIME");
            }
        }
        private global::System.DateTime _CREATE_DATETIME;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 STATUS
        {
            get
            {
                return _STATUS;
            }
            set
            {
                ReportPropertyChanging("STATUS");
                _STATUS = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("STATUS");
            }
        }
        private global::System.Int32 _STATUS;
    }

    [EdmEntityTypeAttribute(NamespaceName="KCOMModel", Name="CONVERTER_DOC")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class CONVERTER_DOC : EntityObject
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
        public global::System.String PROJECT_NO
        {
            get
            {
                return _PROJECT_NO;
            }
            set
            {
                ReportPropertyChanging("PROJECT_NO");
                _PROJECT_NO = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PROJECT_NO");
            }
        }
        private global::System.String _PROJECT_NO;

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
        public global::System.Int32 TOTAL_PAGE
        {
            get
            {
                return _TOTAL_PAGE;
            }
            set
            {
                ReportPropertyChanging("TOTAL_PAGE");
                _TOTAL_PAGE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOTAL_PAGE");
            }
        }
        private global::System.Int32 _TOTAL_PAGE;
    }
}
