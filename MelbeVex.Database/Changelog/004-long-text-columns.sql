-- Columns that 021 maps without a length limit (PdfMessageMapper CpDocument, the Validation and
-- Setup documents) hold whole documents.
alter table PdfMessage modify CpDocument LONGTEXT;
alter table Validation modify Content LONGTEXT;
alter table Setup modify Content LONGTEXT;
