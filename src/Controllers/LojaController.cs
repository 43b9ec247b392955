/*
 * Serves the back-office screens for store records, following the same list, create, edit, delete
 * and export flow as the other controllers. Filters and posted models are mapped to the Loja
 * entity with AutoMapper, handed to the store service from BaseController, and mapped back for
 * display. Writes return JSON with a StatusReturn name, a fixed title and a message. Export picks
 * PDF, spreadsheet download or a plain view from TYPE_EXPORT.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Loja;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    public class LojaController : BaseController
    {

        /// <summary>
        /// Takes only four services and calls a different BaseController constructor from the
        /// thirteen-service one. The _lojaApplication and idUserCurrent members used below belong
        /// to the base.
        /// </summary>
        public LojaController(IUserApplication userApplication, IMapApplication mapApplication, IConfigurationApplication configurationApplication, IFuncionarioApplication funcionarioApplication) : base(userApplication, mapApplication, configurationApplication, funcionarioApplication)
        {
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View(new LojaFilterViewModel());
        }

        [HttpPost]
        public ActionResult Index(LojaFilterViewModel LojaViewModel)
        {
            try
            {
                // The filter is mapped to a Loja entity for the query, and the result list is
                // mapped back to view models.
                var resultService = this._lojaApplication.Get(Mapper.Map<LojaFilterViewModel, Loja>(LojaViewModel));

                var result = Mapper.Map<List<Loja>, List<LojaViewModel>>(resultService);

                // Non-empty results render the _ListLoja partial. Zero results render the shared
                // not-found partial.
                if (result.Count > 0)
                {
                    return PartialView("_ListLoja", result);
                }

                return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
            }
            catch (Exception ex)
            {
                // Any exception is shown through the shared error partial, carrying only its
                // message.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View(new LojaViewModel());
        }

        [HttpPost]
        public JsonResult Create(LojaViewModel Loja)
        {
            try
            {
                // The creator is set on the view model under the name CreateUser before mapping,
                // so the entity passed to Create includes it.
                Loja.CreateUser = idUserCurrent;

                this._lojaApplication.Create(Mapper.Map<LojaViewModel, Loja>(Loja));

                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Loja", InfoReturn = Messages.CreateSuccess });
            }
            catch (FaultException fe)
            {
                // Service faults become warnings with their message. Any other exception falls to
                // the Error branch that follows.
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Loja", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Loja", InfoReturn = ex.Message });
            }
        }

        [HttpGet]
        public ActionResult Edit(int Id)
        {
            LojaViewModel result = new LojaViewModel();
            // Errors while loading are shown instead of the edit view.
            try
            {
                result = Mapper.Map<Loja, LojaViewModel>(this._lojaApplication.GetById(Id));
            }
            catch (Exception ex)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
            return View(result);
        }

        [HttpPost]
        public JsonResult Edit(LojaViewModel Loja)
        {
            try
            {
                // Only the modifying user is stamped. All other values come from the posted model.
                Loja.UserModified = idUserCurrent;
                this._lojaApplication.Edit(Mapper.Map<LojaViewModel, Loja>(Loja));
                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Loja", InfoReturn = Messages.EditSuccess });
            }
            catch (FaultException fe)
            {
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Loja", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Loja", InfoReturn = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                // Only the id is sent. The JSON reply follows the same three-outcome shape as
                // Create and Edit.
                this._lojaApplication.Delete(id);

                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Loja", InfoReturn = Messages.DeleteSuccess });
            }
            catch (FaultException fe)
            {
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Loja", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Loja", InfoReturn = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult Export(LojaFilterViewModel LojaViewModel)
        {
            // Repeats the Index query without catching errors, so failures here propagate out of
            // the action.
            var resultService = this._lojaApplication.Get(Mapper.Map<LojaFilterViewModel, Loja>(LojaViewModel));

            var result = Mapper.Map<List<Loja>, List<LojaViewModel>>(resultService);

            switch (LojaViewModel.TYPE_EXPORT)
            {
                case "PDF":
                    // For "PDF", the Export view is rendered to a string with the rows, converted
                    // to bytes by BaseController.PdfSharpConvert, and sent as Export.pdf.
                    byte[] pdfData = BaseController.PdfSharpConvert(this.RenderRazorViewToString("Export", result));
                    FileResult fileResult = new FileContentResult(pdfData, "application/pdf")
                    {
                        FileDownloadName = "Export.pdf"
                    };
                    return fileResult;

                case "XLS":
                    // For "XLS", the headers ask the browser to save the rendered view as a
                    // spreadsheet attachment. Any other value, matched case-sensitively, shows the
                    // view as is.
                    Response.AddHeader("content-disposition", "attachment; filename=Export.xls");
                    Response.ContentType = "application/ms-excel";
                    return View(result);
                default:
                    return View(result);
            }
        }
    }
}
