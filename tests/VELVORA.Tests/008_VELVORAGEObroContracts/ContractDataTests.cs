/*
 * Checks contract data types. Dokument normalises its type into an extension and a file name, and
 * it owns its temp files. Kontakt equality is decided first by RecipientId. Antrag raises
 * PropertyChanged. The TempFile stub records its disposal, so ownership can be asserted.
 */
using System.ComponentModel;
using VELVORA.GEObüro.Contracts.BsPortalBw;
using VELVORA.GEObüro.Contracts.Dokumente;
using Xunit;

namespace VELVORA.Tests.GEObueroContracts
{
    public class ContractDataTests
    {
        /// <summary>
        /// A stub temp file whose Disposed flag shows whether Dokument released it; its data is a
        /// single byte.
        /// </summary>
        private class TempFile : IDokumentTempFile
        {
            public bool Disposed;
            public string FilePath => "x";
            public byte[] GetDaten() => new byte[] { 1 };
            public void Dispose() => Disposed = true;
        }

        /// <summary>
        /// A type with or without a leading dot gives the same extension, and a null type gives an
        /// empty extension and a file name of only the id.
        /// </summary>
        [Theory]
        [InlineData("pdf", ".pdf", "17.pdf")]
        [InlineData(".pdf", ".pdf", "17.pdf")]
        [InlineData(null, "", "17")]
        public void Dokument_NormalisesExtensionIntoFileName(string typ, string endung, string fileName)
        {
            using (var dokument = new Dokument(17, typ))
            {
                Assert.Equal(endung, dokument.Endung);
                Assert.Equal(fileName, dokument.FileName);
            }
        }

        [Fact]
        public void Dokument_DisposesReplacedAndOwnTempFile()
        {
            var first = new TempFile();
            var second = new TempFile();
            var dokument = new Dokument(1, "pdf", tempFile: first);

            // Replacing the temp file disposes the old one at once, and GetDaten still answers
            // with the byte after the swap.
            dokument.SetTempFile(second);
            Assert.True(first.Disposed);
            Assert.Equal(new byte[] { 1 }, dokument.GetDaten());

            // Disposing the Dokument disposes the temp file it holds at that moment.
            dokument.Dispose();
            Assert.True(second.Disposed);
        }

        [Fact]
        public void Kontakt_RecipientIdDecidesBeforeFields()
        {
            var a = new Kontakt { Nachname = "Maier", RecipientId = "r1" };

            // Equal RecipientIds make contacts equal despite a different Nachname, and different
            // ids make them unequal despite the same Nachname.
            Assert.Equal(a, new Kontakt { Nachname = "Huber", RecipientId = "r1" });
            Assert.NotEqual(a, new Kontakt { Nachname = "Maier", RecipientId = "r2" });
            // Without a RecipientId, equality falls to the fields, including the nested Adresse:
            // the same Ort is equal and a different Ort is not.
            Assert.Equal(new Kontakt { Nachname = "Maier", Adresse = { Ort = "Ulm" } },
                         new Kontakt { Nachname = "Maier", Adresse = { Ort = "Ulm" } });
            Assert.NotEqual(new Kontakt { Nachname = "Maier", Adresse = { Ort = "Ulm" } },
                            new Kontakt { Nachname = "Maier", Adresse = { Ort = "Bonn" } });
        }

        // Fody weaves the notification into the setters when the assembly is built.
        [Fact]
        public void Antrag_NotifiesChanges()
        {
            var antrag = new Antrag();
            string changed = null;
            ((INotifyPropertyChanged)antrag).PropertyChanged += (s, e) => changed = e.PropertyName;

            // Setting the property alone must raise the event, with the property's name.
            antrag.Mitteilung = "Bitte bis Freitag";

            Assert.Equal(nameof(Antrag.Mitteilung), changed);
        }
    }
}
