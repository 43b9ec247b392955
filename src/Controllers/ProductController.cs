/*
 * Manages products in the back office through filtering, create, edit, delete and export. Filter
 * and export both map a ProductFilterViewModel onto a Product used as search criteria, call the
 * inherited product service and map the results back to ProductViewModel rows. The create and edit
 * forms carry product-type and customer drop-downs built by base helpers. Writes stamp the current
 * user and return a JSON status, title and message, with service faults reported as Warning and
 * other exceptions as Error. Export chooses its output from the TYPE_EXPORT string: a PDF file,
 * the Export view sent as an .xls attachment, or the same view shown in the page.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Product;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    public class ProductController : BaseController
    {
        /// <summary>
        /// Forwards every injected service to BaseController; the actions use the inherited product
        /// service and the product-type and customer helpers.
        /// </summary>
        public ProductController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct) { }

        #region Listagem   
        [HttpGet]
        public ActionResult Index()
        {
            // The filter page starts with an empty filter model and no drop-downs.
            return View(new ProductFilterViewModel());
        }

        [HttpPost]
        public ActionResult Index(ProductFilterViewModel ProductViewModel)
        {
            try
            {
                // The filter is mapped onto a Product entity that the service treats as the search
                // criteria.
                List<Product> products = _productApplication.Get(Mapper.Map<ProductFilterViewModel, Product>(ProductViewModel));
                List<ProductViewModel> productsView = Mapper.Map<List<Product>, List<ProductViewModel>>(products);

                // An empty result list gets the shared not-found partial instead of an empty list
                // partial.
                if (productsView.Count > 0)
                {
                    return PartialView("_ListProduct", productsView);
                }
                else
                {
                    return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
                }
            }
            catch (Exception ex)
            {
                // Any failure becomes the error partial with the exception message, so the page
                // that posted the filter still receives HTML.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
        }
        #endregion Listagem

        #region Cadastro
        [HttpGet]
        public ActionResult Create()
        {
            // The drop-down lists are filled before the form renders, with the false flag like the
            // edit form.
            return View(new ProductViewModel() { ProductType = DDLProductType(null, false), Customer = DDLCustomer(null, false) });
        }

        [HttpPost]
        public JsonResult Create(ProductViewModel Product)
        {
            try
            {
                // The creating user is set on the view model before mapping, because only the
                // mapped entity reaches the service.
                Product.CREATE_USER = idUserCurrent;
                _productApplication.Create(Mapper.Map<ProductViewModel, Product>(Product));
                return Json(new { status = StatusReturn.Success.ToString(), title = "Produto", msg = Messages.CreateSuccess });
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // A WCF FaultException is treated as a Warning. It has to be caught before
                // Exception, since a base-type catch placed first would make this catch a compile
                // error.
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Produto", msg = ex.Message });
            }
            catch (Exception ex)
            {
                // Any other failure is reported as an Error with the exception's own message.
                return Json(new { status = StatusReturn.Error.ToString(), title = "Produto", msg = ex.Message });
            }
        }
        #endregion Cadastro

        #region Edição
        [HttpGet]
        public ActionResult Edit(int Id)
        {
            ProductViewModel _ProductViewModel = new ProductViewModel();
            try
            {
                // If the product is missing or mapping fails, the catch below shows the error
                // instead of an empty form.
                _ProductViewModel = Mapper.Map<Product, ProductViewModel>(_productApplication.GetById(Id));
                // The stored type and customer ids are passed in so the lists open on the record's
                // current values.
                _ProductViewModel.ProductType = DDLProductType(_ProductViewModel.IdProductType, false);
                _ProductViewModel.Customer = DDLCustomer(_ProductViewModel.IdCustomer, false);

            }
            catch (Exception ex)
            {
                // This is returned as a partial view, so the error renders without the layout that
                // View would apply.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }

            return View(_ProductViewModel);
        }

        [HttpPost]
        public JsonResult Edit(ProductViewModel Product)
        {
            try
            {
                // Only USER_MODIFIED is stamped; the creating user is left as posted.
                Product.USER_MODIFIED = idUserCurrent;
                _productApplication.Edit(Mapper.Map<ProductViewModel, Product>(Product));
                return Json(new { status = StatusReturn.Success.ToString(), title = "Produto", msg = Messages.EditSuccess });
            }
            catch (System.ServiceModel.FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Produto", msg = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), title = "Produto", msg = ex.Message });
            }

        }
        #endregion Edição

        #region Deletar
        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                // The delete outcome is reported through the same status, title and message shape
                // as create and edit.
                _productApplication.Delete(id);
                return Json(new { status = StatusReturn.Success.ToString(), title = "Produto", msg = Messages.DeleteSuccess });

            }
            catch (System.ServiceModel.FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Produto", msg = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), title = "Produto", msg = ex.Message });

            }
        }
        #endregion Deletar

        #region Exportar

        /// <summary>
        /// Export runs the same filter mapping and service query as Index, so it exports what the
        /// list shows for the same criteria. It has no try/catch, so a failure escapes the action.
        /// </summary>
        [HttpPost]
        public ActionResult Export(ProductFilterViewModel ProductViewModel)
        {
            List<Product> products = _productApplication.Get(Mapper.Map<ProductFilterViewModel, Product>(ProductViewModel));
            List<ProductViewModel> productsView = Mapper.Map<List<Product>, List<ProductViewModel>>(products);
            // A switch on a string matches exactly and is case-sensitive: "pdf", an empty value or
            // null all fall through to default.
            switch (ProductViewModel.TYPE_EXPORT)
            {
                case "PDF":
                    {
                        // The Export view is rendered to an HTML string with the rows, and
                        // PdfSharpConvert turns that string into the bytes served as Export.pdf.
                        var htmlContent = RenderRazorViewToString("Export", productsView);
                        var resultPdf = PdfSharpConvert(htmlContent);

                        var result = new FileContentResult(resultPdf, "application/pdf");
                        result.FileDownloadName = "Export.pdf";
                        return result;
                    }
                case "XLS":
                    {
                        // These headers are set before the view renders, so the browser saves the
                        // view's output as an attachment named Export.xls.
                        Response.AddHeader("content-disposition", "attachment; filename=Export.xls");
                        Response.ContentType = "application/ms-excel";
                        return View(productsView);
                    }
                default:
                    {
                        // With no recognised type, the Export view, named after the action, is
                        // shown inline with no download headers.
                        return View(productsView);
                    }
            }
        }



        #endregion
    }
}
