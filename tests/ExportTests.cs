/*
 * Check each screen's Export action. With TYPE_EXPORT PDF the result is a PDF file whose text is
 * read back through the pdftotext tool. With XLS the response carries an Excel content type and
 * attachment header while the view keeps the row list, and with no type the view gets the filtered
 * list. The constructor swaps the global view engines for one whose single view prints each row's
 * property values, so the row text reaches the PDF without compiled Razor views.
 */
using CORE.BackOffice.UI.Controllers;
using CORE.BackOffice.UI.ViewModels.Cargo;
using CORE.BackOffice.UI.ViewModels.Form;
using CORE.BackOffice.UI.ViewModels.Loja;
using CORE.BackOffice.UI.ViewModels.Product;
using CORE.BackOffice.UI.ViewModels.ProductType;
using CORE.BackOffice.UI.ViewModels.Profile;
using CORE.BackOffice.UI.ViewModels.ProfileForm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Xunit;

namespace CORE.BackOffice.UI.Tests
{
    /// <summary>
    /// Export as PDF (the Export view's HTML through the PDF generator), XLS (download headers) and plain view.
    /// Razor is not compiled outside the web server, so the Export view is stood in for by one that writes a
    /// paragraph per row.
    /// </summary>
    public class ExportTests
    {
        public ExportTests()
        {
            // ViewEngines.Engines is a process-wide static collection, so after this every view
            // lookup in the process resolves to RowsView.
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new RowsViewEngine());
        }

        private static string PdfText(ActionResult result)
        {
            var file = (FileContentResult)result;
            Assert.Equal("application/pdf", file.ContentType);
            Assert.Equal("Export.pdf", file.FileDownloadName);
            // The bytes go through a temporary file because pdftotext reads a file path; the "-"
            // output argument sends the extracted text to standard output.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, file.FileContents);
            // Redirecting output requires UseShellExecute false. ReadToEnd returns only once the
            // process closes its output, so all text is read before returning.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", path + " -") { RedirectStandardOutput = true, UseShellExecute = false });
            return pdftotext.StandardOutput.ReadToEnd();
        }

        private static IList Xls(Controller controller, ActionResult result)
        {
            // XLS export sets these values on the controller's Response, not on the result. The
            // result stays a ViewResult whose model is the filtered row list.
            Assert.Equal("application/ms-excel", controller.Response.ContentType);
            Assert.Equal("attachment; filename=Export.xls", controller.Response.Headers["content-disposition"]);
            return (IList)((ViewResult)result).Model;
        }

        [Fact]
        public void CargoExportsTheFilteredRows()
        {
            // The filter "e" matches both seeded cargos, Gerente and Vendedor, since each contains
            // that letter, so both appear in the PDF text.
            string text = PdfText(Web.Controller<CargoController>().Export(new CargoFilterViewModel { Nome = "e", TYPE_EXPORT = "PDF" }));
            Assert.Contains("Gerente", text);
            Assert.Contains("Vendedor", text);
            var controller = Web.Controller<CargoController>();
            Assert.Contains("Gerente", Xls(controller, controller.Export(new CargoFilterViewModel { Nome = "Gerente", TYPE_EXPORT = "XLS" })).Cast<CargoViewModel>().Select(c => c.Nome));
            // Without TYPE_EXPORT the action returns a plain view whose model is the filtered
            // List.
            var plain = (ViewResult)Web.Controller<CargoController>().Export(new CargoFilterViewModel { Nome = "Vendedor" });
            Assert.Equal("Vendedor", ((List<CargoViewModel>)plain.Model).Single().Nome);
        }

        [Fact]
        public void EveryExportScreenGivesPdfAndXls()
        {
            Assert.Contains("Matriz", PdfText(Web.Controller<LojaController>().Export(new LojaFilterViewModel { TYPE_EXPORT = "PDF" })));
            Assert.Contains("Software", PdfText(Web.Controller<ProductTypeController>().Export(new ProductTypeFilterViewModel { TYPE_EXPORT = "PDF" })));
            Assert.Contains("Administrador", PdfText(Web.Controller<ProfileController>().Export(new ProfileFilterViewModel { TYPE_EXPORT = "PDF" })));
            Assert.Contains("Sistema de Gestão", PdfText(Web.Controller<ProductController>().Export(new ProductFilterViewModel { TYPE_EXPORT = "PDF" })));
            string forms = PdfText(Web.Controller<FormController>().Export(new FormFilterViewModel { Name = "ProductType", TYPE_EXPORT = "PDF" }));
            Assert.Contains("Tipos de produto", forms);
            // The absence check shows that the Name filter limits the PDF to the matching forms.
            Assert.DoesNotContain("Administrador", forms);
            var form = Web.Controller<FormController>();
            Assert.Equal("Cargos", Xls(form, form.Export(new FormFilterViewModel { Name = "Cargo", TYPE_EXPORT = "XLS" })).Cast<FormViewModel>().Single().Descricao);
        }

        [Fact]
        public void ProfileFormExportsTheAccessTableToExcel()
        {
            var controller = Web.Controller<ProfileFormController>();

            // ExportToExcel may end the response by aborting the thread. Thread.ResetAbort cancels
            // the abort, which would otherwise be raised again at the end of the catch block, so
            // the header checks can still run.
            try
            {
                controller.ExportToExcel(new ProfileFormFilterViewModel { ID_PROFILE = 1, ID_FORM = 13 });
            }
            catch (System.Threading.ThreadAbortException)
            {
                System.Threading.Thread.ResetAbort();
            }

            Assert.Equal("attachment; filename=MyExcelFile.xls", controller.Response.Headers["content-disposition"]);
            Assert.Equal("application/ms-excel", controller.Response.ContentType);
        }

        /// <summary>
        /// Serves every view: for each row of the model, which must be a non-null enumerable, it
        /// writes one paragraph holding every public property value joined by spaces.
        /// </summary>
        private class RowsView : IView
        {
            public void Render(ViewContext viewContext, TextWriter writer)
            {
                foreach (object row in (IEnumerable)viewContext.ViewData.Model)
                {
                    writer.WriteLine("<p>" + string.Join(" ", row.GetType().GetProperties().Select(p => p.GetValue(row))) + "</p>");
                }
            }
        }

        private class RowsViewEngine : IViewEngine
        {
            public ViewEngineResult FindPartialView(ControllerContext controllerContext, string partialViewName, bool useCache)
            {
                // Every name, partial or full, gets the same RowsView, so both the Export view and
                // any partial view render the rows.
                return new ViewEngineResult(new RowsView(), this);
            }

            public ViewEngineResult FindView(ControllerContext controllerContext, string viewName, string masterName, bool useCache)
            {
                return FindPartialView(controllerContext, viewName, useCache);
            }

            /// <summary>
            /// RowsView holds no resources, so nothing is released.
            /// </summary>
            public void ReleaseView(ControllerContext controllerContext, IView view) { }
        }
    }
}
