/*
 * Handles the back-office screens for product types: filtering, create, edit, delete and export.
 * Each action maps between ProductType view models and the ProductType entity with AutoMapper and
 * calls the product-type service inherited from BaseController. Unlike products, these forms have
 * no drop-down lists, so the GET actions only build or load a view model. Writes return a JSON
 * object of status, title and message, with WCF faults reported as Warning and other exceptions as
 * Error. Export repeats the filter query and then renders the rows as a PDF download, an .xls
 * attachment or a plain view, depending on TYPE_EXPORT.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Product;
using CORE.BackOffice.UI.ViewModels.ProductType;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    public class ProductTypeController : BaseController
    {
        /// <summary>
        /// Passes every injected service up to BaseController; only the product-type service is
        /// used by this controller's actions.
        /// </summary>
        public ProductTypeController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct) { }

        #region Listagem   
        [HttpGet]
        public ActionResult Index()
        {
            // A new, empty filter model is all the filter page needs, since it has no lists to
            // fill.
            return View(new ProductTypeFilterViewModel());
        }

        [HttpPost]
        public ActionResult Index(ProductTypeFilterViewModel ProductTypeViewModel)
        {
            try
            {
                // The filter view model becomes a ProductType entity that the service uses as the
                // search criteria.
                List<ProductType> productsType = _productTypeApplication.Get(Mapper.Map<ProductTypeFilterViewModel, ProductType>(ProductTypeViewModel));

                List<ProductTypeViewModel> result = Mapper.Map<List<ProductType>, List<ProductTypeViewModel>>(productsType);
                // When nothing matches, the shared not-found partial replaces the list partial.
                if (result.Count > 0)
                {
                    return PartialView("_ListProductType", result);
                }
                else
                {
                    return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
                }

            }
            catch (Exception ex)
            {
                // Search or mapping failures come back as the error partial carrying the exception
                // message.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
        }
        #endregion

        #region Cadastro
        [HttpGet]
        public ActionResult Create()
        {
            // The create form starts from an empty view model with no lookups to load.
            return View(new ProductTypeViewModel());
        }

        [HttpPost]
        public JsonResult Create(ProductTypeViewModel ProductType)
        {
            try
            {
                // The current user is written onto the view model before mapping, because the
                // service only sees the mapped entity.
                ProductType.CREATE_USER = idUserCurrent;
                _productTypeApplication.Create(Mapper.Map<ProductTypeViewModel, ProductType>(ProductType));
                return Json(new { status = StatusReturn.Success.ToString(), title = "Tipo Produto", msg = Messages.CreateSuccess });
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // Service faults are surfaced as a Warning. This catch must precede the general
                // Exception catch, or the compiler rejects it as unreachable.
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Tipo Produto", msg = ex.Message });
            }
            catch (Exception ex)
            {
                // Every other exception is reported as an Error with its message.
                return Json(new { status = StatusReturn.Error.ToString(), title = "Tipo Produto", msg = ex.Message });
            }
        }
        #endregion

        #region Edição
        [HttpGet]
        public ActionResult Edit(int Id)
        {
            // The initial empty model is always replaced on success, and on failure the catch
            // returns before it can be rendered.
            ProductTypeViewModel _ProductTypeViewModel = new ProductTypeViewModel();
            try
            {
                // If lookup or mapping throws, the error message is shown instead of the form.
                _ProductTypeViewModel = Mapper.Map<ProductType, ProductTypeViewModel>(_productTypeApplication.GetById(Id));

            }
            catch (Exception ex)
            {
                // Returned as a partial view, so the message appears without the site layout.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }

            return View(_ProductTypeViewModel);
        }

        [HttpPost]
        public JsonResult Edit(ProductTypeViewModel ProductType)
        {
            try
            {
                // The modifying user is stamped here, while CREATE_USER is not touched by this
                // action.
                ProductType.USER_MODIFIED = idUserCurrent;
                _productTypeApplication.Edit(Mapper.Map<ProductTypeViewModel, ProductType>(ProductType));
                return Json(new { status = StatusReturn.Success.ToString(), title = "Tipo Produto", msg = Messages.EditSuccess });
            }
            catch (System.ServiceModel.FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Tipo Produto", msg = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), title = "Tipo Produto", msg = ex.Message });
            }

        }
        #endregion    

        #region Deletar
        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                // The result is reported in the same JSON shape as create and edit, so the client
                // can treat all three writes alike.
                _productTypeApplication.Delete(id);
                return Json(new { status = StatusReturn.Success.ToString(), title = "Tipo Produto", msg = Messages.DeleteSuccess });

            }
            catch (System.ServiceModel.FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Tipo Produto", msg = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), title = "Tipo Produto", msg = ex.Message });

            }
        }
        #endregion

        #region Exportar

        /// <summary>
        /// Export re-runs the same filter as Index and has no try/catch, so any failure escapes the
        /// action.
        /// </summary>
        [HttpPost]
        public ActionResult Export(ProductTypeFilterViewModel ProductTypeViewModel)
        {
            List<ProductType> productTypes = _productTypeApplication.Get(Mapper.Map<ProductTypeFilterViewModel, ProductType>(ProductTypeViewModel));
            List<ProductTypeViewModel> productTypesView = Mapper.Map<List<ProductType>, List<ProductTypeViewModel>>(productTypes);
            // String cases are matched exactly: "XLS" selects the spreadsheet branch, but "xls",
            // an empty value or null go to default.
            switch (ProductTypeViewModel.TYPE_EXPORT)
            {
                case "PDF":
                    {
                        // The Export view is rendered to an HTML string, converted to PDF bytes,
                        // and sent as a download named Export.pdf.
                        var htmlContent = RenderRazorViewToString("Export", productTypesView);
                        var resultPdf = PdfSharpConvert(htmlContent);

                        var result = new FileContentResult(resultPdf, "application/pdf");
                        result.FileDownloadName = "Export.pdf";
                        return result;
                    }
                case "XLS":
                    {
                        // The attachment header and content type must be set before the view
                        // renders so the browser saves the output as Export.xls.
                        Response.AddHeader("content-disposition", "attachment; filename=Export.xls");
                        Response.ContentType = "application/ms-excel";
                        return View(productTypesView);
                    }
                default:
                    {
                        // Any other value shows the Export view in the browser with no download
                        // headers.
                        return View(productTypesView);
                    }
            }
        }



        #endregion
    }
}
