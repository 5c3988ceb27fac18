/*
 * Checks how .cp files are read and written through CPDocument.Next: WriteCp stores a test text in
 * code page 1252, DocumentLoader.Load turns it into a Document with a head, section names and
 * tables, and Save or SaveAs writes it back for a reload. Head sections and sections without a
 * definition stay out of the tables, and empty column and section names get placeholder names that
 * are written back as empty. Further tests cover overwrite refusal, duplicate definition keys,
 * short and long rows, case-sensitive lookup and the print part's CP serializer.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CPDocument.Next;
using CPDocument.Next.Enums;
using CPDocument.Next.Exceptions;
using CPDocument.Next.Operations;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The CPEditor opens and saves .cp files through CPDocument.Next, read as ANSI.
    /// </summary>
    public class CpDocumentTests
    {
        /// <summary>
        /// On .NET Core, Encoding.GetEncoding(1252) only works once the code pages provider is
        /// registered; the static constructor does so before any test here runs.
        /// </summary>
        static CpDocumentTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// The text uses \n line endings and is written in code page 1252, so ü, ë and é take one
        /// byte each.
        /// </summary>
        private static string WriteCp(string text)
        {
            var file = Path.Combine(TestSupport.NewFolder(), "test.cp");
            File.WriteAllText(file, text, Encoding.GetEncoding(1252));
            return file;
        }

        [Fact]
        public void LoadEditSave_KeepsHeadSectionsAndEdits()
        {
            // Database and Version go into DocumentHead, not SectionNames; Other has no
            // definition, so it is named but has no table; the empty middle column in code;;name
            // is loaded as ##EMPTY##1.
            var file = WriteCp("[Database]\ndatabasename=Comp\n[Version]\nVersNo=7\n[definition]\nItems=code;;name\n\n[Items]\n1;x;Müller\n2;y;Zoë\n[Other]\n");

            Document document = DocumentLoader.Load(file, FileEncoding.ANSI);

            Assert.Equal("Comp", document.DocumentHead.DatabaseName);
            Assert.Equal("7", document.DocumentHead.VersionString);
            Assert.Equal(new[] { "Items", "Other" }, document.SectionNames);
            var items = document["Items"];
            Assert.Equal("##EMPTY##1", items.Columns[1].ColumnName);
            Assert.Equal("Müller", items.Rows[0]["name"]);

            items.Rows[1]["name"] = "Zoé";
            document.Save(true);

            // The definition line goes back with its empty column name, not the placeholder.
            Assert.Contains("Items=code;;name", File.ReadAllLines(file, Encoding.GetEncoding(1252)));
            var reloaded = DocumentLoader.Load(file, FileEncoding.ANSI);
            Assert.Equal("Zoé", reloaded["Items"].Rows[1]["name"]);
            Assert.Equal("Müller", reloaded["Items"].Rows[0]["name"]);
            Assert.Equal(new[] { "Items", "Other" }, reloaded.SectionNames);
        }

        [Fact]
        public void NewDocument_FilledAndSaved_LoadsBack()
        {
            var file = Path.Combine(TestSupport.NewFolder(), "new.cp");
            // A new document needs the definition, the section name and the table each added on
            // its own.
            var document = new Document();
            document.DocumentHead.Definitions.Add("Items", "code;name");
            document.SectionNames.Add("Items");
            var items = document.Sections.Add("Items");
            items.Columns.Add("code");
            items.Columns.Add("name");
            items.Rows.Add("1", "Zoë");

            document.SaveAs(file, true);

            // Unlike the other tests, the reload here uses UTF8 and must still give Zoë.
            Assert.Equal("Zoë", DocumentLoader.Load(file, FileEncoding.UTF8)["Items"].Rows[0]["name"]);
        }

        [Fact]
        public void SaveAs_ExistingFileWithoutOverwrite_Throws()
        {
            var file = WriteCp("[Definition]\nA=x\n[A]\n1\n");
            var document = DocumentLoader.Load(file, FileEncoding.ANSI);

            // With false the existing file is not replaced and SaveAs throws instead.
            Assert.Throws<IOException>(() => document.SaveAs(file, false));
        }

        [Fact]
        public void Load_WithoutDefinition_GivesNoTables()
        {
            var file = WriteCp("[Items]\n1;2\n");

            var document = DocumentLoader.Load(file, FileEncoding.ANSI);

            // Without a Definition section no table is built, yet the section's name is still
            // listed.
            Assert.Empty(document.Sections);
            Assert.Equal(new[] { "Items" }, document.SectionNames);
        }

        [Fact]
        public void Load_DuplicateDefinitionKey_Throws()
        {
            var file = WriteCp("[Definition]\nA=x\nA=y\n[A]\n1\n");

            // Defining A twice makes the whole load fail with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => DocumentLoader.Load(file, FileEncoding.ANSI));
        }

        [Fact]
        public void Load_CutsExtraFieldsAndKeepsShortRows()
        {
            var file = WriteCp("[Definition]\nA=x;y\n[A]\n1;2;3;4\n5\n");

            var table = DocumentLoader.Load(file, FileEncoding.ANSI)["A"];

            // A defines two columns, so the row 1;2;3;4 keeps only 1 and 2, and the row 5 fills x
            // and leaves y as DBNull.
            Assert.Equal(new object[] { "1", "2" }, table.Rows[0].ItemArray);
            Assert.Equal("5", table.Rows[1]["x"]);
            Assert.Equal(System.DBNull.Value, table.Rows[1]["y"]);
        }

        [Fact]
        public void EmptySectionHeader_IsSavedBackAsEmptyHeader()
        {
            var file = WriteCp("[Definition]\nA=x\n[]\n[A]\n1\n");
            var document = DocumentLoader.Load(file, FileEncoding.ANSI);
            // The empty header [] is listed as ##EMPTY##1 in front of A and turned back into [] on
            // save.
            Assert.Equal(new[] { "##EMPTY##1", "A" }, document.SectionNames);

            document.Save(true);

            var lines = File.ReadAllLines(file, Encoding.GetEncoding(1252));
            Assert.Contains("[]", lines);
            Assert.DoesNotContain(lines, x => x.Contains("##EMPTY##"));
        }

        [Fact]
        public void Indexer_IsCaseSensitive_GetSectionMayIgnoreCase()
        {
            var file = WriteCp("[Definition]\nItems=x\n[Items]\n1\n");
            var document = DocumentLoader.Load(file, FileEncoding.ANSI);

            // The indexer matches names by exact case and throws for items, while GetSection gives
            // null, or with true ignores case and returns the same table object.
            Assert.Throws<CpSectionNotFoundException>(() => document["items"]);
            Assert.Null(document.GetSection("items"));
            Assert.Same(document["Items"], document.GetSection("items", true));
        }

        /// <summary>
        /// The serializer maps the section Rows onto these classes, one CpRow per line with the
        /// columns Name and Points.
        /// </summary>
        public class CpRow { public string Name { get; set; } public string Points { get; set; } }
        public class CpRows { public List<CpRow> Rows { get; set; } }

        /// <summary>The CP serializer of the print part reports a section missing a column to its caller.</summary>
        [Fact]
        public void CpSerializer_SectionMissingAColumn_Throws()
        {
            // The definition names only Name for Rows, so the Points column is missing and
            // Deserialize throws ValidationException.
            using var stream = new MemoryStream(Encoding.UTF8.GetBytes("[DEFINITION]\nRows=Name\n\n[Rows]\nAnna\n"));

            Assert.Throws<DradeZa.CpUtility.ValidationException>(() => new DradeZa.CpUtility.CpSerializer<CpRows>().Deserialize(stream, Encoding.UTF8));
        }
    }
}
