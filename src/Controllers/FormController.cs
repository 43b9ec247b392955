/*
 * Serves the back-office screens for form records: filtered listing, create, edit, delete and
 * export. Posted view models are mapped to the Form entity with AutoMapper and passed to the form
 * service from BaseController. Service results are mapped back to FormViewModel lists or single
 * models. Create, edit and delete reply with JSON whose Result names a StatusReturn value, with
 * FaultException treated as a warning and other exceptions as errors. Export reuses the list query
 * and chooses its output format from the filter's TYPE_EXPORT value.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Form;
using CORE.BackOffice.UI.ViewModels.Profile;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    public class FormController : BaseController
    {
        /// <summary>
        /// Every service goes straight to BaseController. The _formApplication and idUserCurrent
        /// members used below come from the base, not from this class.
        /// </summary>
        public FormController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View(new FormFilterViewModel());
        }

        [HttpPost]
        public ActionResult Index(FormFilterViewModel formViewModel)
        {
            try
            {
                // The filter becomes a Form entity so the service can match on its fields. Export
                // below runs this same query on its own.
                var resultService = this._formApplication.Get(Mapper.Map<FormFilterViewModel, Form>(formViewModel));

                var result = Mapper.Map<List<Form>, List<FormViewModel>>(resultService);

                // A non-empty list renders the _ListForm partial. An empty one renders the shared
                // not-found partial, so the caller never receives an empty table.
                if (result.Count > 0)
                {
                    return PartialView("_ListForm", result);
                }

                return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
            }
            catch (Exception ex)
            {
                // Mapping or service errors are caught and their message is shown in the shared
                // error partial.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View(new FormViewModel());
        }

        [HttpPost]
        public JsonResult Create(FormViewModel form)
        {
            try
            {
                // The creator id must be set before mapping, because the mapped entity is what
                // Create receives.
                form.CREATE_USER = idUserCurrent;

                this._formApplication.Create(Mapper.Map<FormViewModel, Form>(form));

                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Tela", InfoReturn = Messages.CreateSuccess });
            }
            catch (FaultException fe)
            {
                // FaultException is caught before the general Exception. Reversing the order would
                // send service faults to the Error branch.
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Tela", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Tela", InfoReturn = ex.Message });
            }
        }

        [HttpGet]
        public ActionResult Edit(int Id)
        {
            FormViewModel result = new FormViewModel();
            // If the record cannot be loaded, the error message is shown instead of the edit view.
            try
            {
                result = Mapper.Map<Form, FormViewModel>(this._formApplication.GetById(Id));
            }
            catch (Exception ex)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
            return View(result);
        }

        [HttpPost]
        public JsonResult Edit(FormViewModel form)
        {
            try
            {
                // Sets the modifying user on the posted model so it travels into the mapped entity
                // passed to Edit.
                form.USER_MODIFIED = idUserCurrent;

                this._formApplication.Edit(Mapper.Map<FormViewModel, Form>(form));
                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Tela", InfoReturn = Messages.EditSuccess });
            }
            catch (FaultException fe)
            {
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Tela", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Tela", InfoReturn = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult Delete(int Id)
        {
            try
            {
                // The service gets only the id. Its outcome is reported in the same JSON shape as
                // the other writes.
                this._formApplication.Delete(Id);

                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Tela", InfoReturn = Messages.DeleteSuccess });
            }
            catch (FaultException fe)
            {
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Tela", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Tela", InfoReturn = ex.Message });
            }
        }

        /// <summary>
        /// Runs the same filter as the screen list, then returns the rows as a PDF download, an
        /// Excel download or a plain view, depending on TYPE_EXPORT.
        /// </summary>
        [HttpPost]
        public ActionResult Export(FormFilterViewModel formViewModel)
        {
            // No try/catch surrounds this action, so errors from the query, the mapping or the
            // rendering propagate out of it.
            var resultService = this._formApplication.Get(Mapper.Map<FormFilterViewModel, Form>(formViewModel));

            var result = Mapper.Map<List<Form>, List<FormViewModel>>(resultService);

            // The match is exact and case-sensitive. A value such as "pdf" or an empty one takes
            // the default branch.
            switch (formViewModel.TYPE_EXPORT)
            {
                case "PDF":
                    // The Export view is rendered to a string with the rows and converted through
                    // BaseController.PdfSharpConvert. The returned bytes are then sent as a file
                    // named Export.pdf.
                    byte[] pdfData = BaseController.PdfSharpConvert(this.RenderRazorViewToString("Export", result));
                    FileResult fileResult = new FileContentResult(pdfData, "application/pdf")
                    {
                        FileDownloadName = "Export.pdf"
                    };
                    return fileResult;

                case "XLS":
                    // These headers make the browser save the rendered view as Export.xls instead
                    // of displaying it. They must be set before the view is returned.
                    Response.AddHeader("content-disposition", "attachment; filename=Export.xls");
                    Response.ContentType = "application/ms-excel";
                    return View(result);
                // Any other value renders the same view with no download headers.
                default:
                    return View(result);
            }
        }
    }
}
