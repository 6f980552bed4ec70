CREATE TABLE PROPERTIES (
    ID nvarchar PRIMARY KEY,
    TYPE nvarchar,
    PROPERTY nvarchar,
    VALUE nvarchar
);

CREATE TABLE FINAL_PDF (
    ID nvarchar PRIMARY KEY,
    PROJECT_NO nvarchar,
    DOCINFO_ID nvarchar,
    DOCUMENT_ID nvarchar,
    MARKUPINFO_ID nvarchar,
    CREATE_USER_ID nvarchar,
    TOTAL_PAGE int NOT NULL,
    CREATE_DATETIME datetime NOT NULL,
    STATUS int NOT NULL
);

CREATE TABLE CONVERTER_DOC (
    ID nvarchar PRIMARY KEY,
    PROJECT_NO nvarchar,
    DOCUMENT_ID nvarchar,
    TOTAL_PAGE int NOT NULL
);
