/*
 * Shows a MigraDoc document in a preview control and saves it as PDF on request. The preview gets
 * a DDL text copy made once in the constructor, while saving renders the stored Document object
 * itself.
 */
using CyraRel.SharedLib.Dtm;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.IO;
using MigraDoc.Rendering;
using MigraDoc.Rendering.Windows;
using System;
using Microsoft.Win32;
using System.Windows;


namespace CyraRel.HartDevice.Dtm.Gui.SilTest.SilReport
{
    class SilReportPreviewViewModel : BindableBase
    {
        public SilReportPreviewViewModel(Document pdfDocument)
        {
            _pdfDocument = pdfDocument;
            SavePdf = new CommandHandler(Save, true);
            DocPreview = new DocumentPreview();
            DocPreview.Ddl = DdlWriter.WriteToString(pdfDocument);
        }

        private void Save()
        {
            SaveFileDialog sfd = null;
            try
            {
                ///Untuk init alamat default Windows Dialog
                sfd = new SaveFileDialog();
                // The dialog opens in the user's Documents folder and offers only .pdf files.
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                sfd.Title = "Save report";
                sfd.Filter = "PDF File(*.pdf)|*.pdf";

                // ShowDialog returns a nullable bool, so only an explicit true leads to rendering;
                // cancelling writes nothing.
                if (sfd.ShowDialog() == true)
                {
                    PdfDocumentRenderer pdfRender = new PdfDocumentRenderer(); ///Add PDF renderer
                    pdfRender.Document = _pdfDocument;                          ///Add data to renderer
                    pdfRender.RenderDocument();             ///Render PDF
                    pdfRender.PdfDocument.Save(sfd.FileName);   ///Save PDF
                }
            }
            catch (Exception ex)
            {
                // A failure while showing the dialog, rendering or writing the file is reported
                // here as an error message box with the exception text.
                MessageBox.Show($"An error occurred while saving document. Details:\n\r" +
                                $"{ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        ///*******************************
        ///*Below is property for binding   *
        ///*******************************
        public DocumentPreview DocPreview
        {
            get => _docPreview;
            set => SetProperty(ref _docPreview, value);
        }

        public CommandHandler SavePdf { get; set; }

        ///*******************************
        ///*Below is private field         *
        ///*******************************
        private DocumentPreview _docPreview;

        /// <summary>
        /// PdfDocument
        /// </summary>
        private Document _pdfDocument;
    }
}
