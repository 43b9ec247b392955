/*
 * Handles back-office search, create, edit, delete and export for Cargo records. GET actions
 * render an empty or loaded view model. POST actions map the view model to a Cargo entity with the
 * static AutoMapper Mapper, call this._cargoApplication, and answer the browser. Search and export
 * share the same two mappings: filter to entity, then entity list to view-model list. Create, Edit
 * and Delete return a JSON object with status, description and message. A FaultException becomes
 * Warning and any other exception becomes Error, so the client can tell service-reported rule
 * failures from unexpected ones. The acting user id comes from idUserCurrent, which is not
 * declared in this class.
 */
using AutoMapper;
using CORE.CrossCutting;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Mvc;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Cargo;
using CORE.Domain.Entities;

namespace CORE.BackOffice.UI.Controllers
{
    public class CargoController : BaseController
    {
        /// <summary>
        /// The constructor only forwards the injected services to BaseController; this controller
        /// keeps no state of its own.
        /// </summary>
        public CargoController
        (IUserApplication userApplication, IMapApplication mapApplication, IConfigurationApplication configurationApplication, IFuncionarioApplication funcionarioApplication) : base(userApplication,   mapApplication, configurationApplication, funcionarioApplication) {
              
        }
        [HttpGet]
        public ActionResult Index()
        {
            return View(new CargoFilterViewModel());
        }

        #region POST's

        /// <summary>
        /// Search. The filter is mapped to a Cargo and passed to Get. The matches render through
        /// _ListCargo when there is at least one row, otherwise through the shared not-found
        /// partial. Any exception renders the shared error partial with its message, so the caller
        /// always receives an HTML partial and never a thrown error.
        /// </summary>
        [HttpPost]
        public ActionResult Index(CargoFilterViewModel CargoViewModel)
        {
            try
            {
                var cargo = this._cargoApplication.Get(Mapper.Map<CargoFilterViewModel, Cargo>(CargoViewModel));
                var result = Mapper.Map<List<Cargo>, List<CargoViewModel>>(cargo);
                if (result.Count > 0)
                    return PartialView("_ListCargo", result);
                else
                    return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
            }
            catch (Exception e)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", e.Message);
            }
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View(new CargoViewModel());
        }

        [HttpPost]
        public JsonResult Create(CargoViewModel Cargo)
        {
            try
            {
                // The creator is stamped on the view model before mapping, so the value is copied
                // into the entity handed to Create.
                Cargo.CreateUser = this.idUserCurrent;
                this._cargoApplication.Create(Mapper.Map<CargoViewModel, Cargo>(Cargo));

                return Json(new { status = StatusReturn.Success.ToString(), description = "Cargo", message = Messages.CreateSuccess });
            }
            catch (FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), description = "Cargo", message = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), description = "Cargo", message = ex.Message });
            }
        }

        /// <summary>
        /// If loading fails, the error partial is returned in place of the full edit view; on
        /// success the mapped record fills the form.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int Id)
        {
            var cargoViewModel = new CargoViewModel();
            try
            {
                cargoViewModel = Mapper.Map<Cargo, CargoViewModel>(_cargoApplication.GetById(Id));
            }
            catch (Exception e)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", e.Message);
            }
            return View(cargoViewModel);
        }

        [HttpPost]
        public JsonResult Edit(CargoViewModel Cargo)
        {
            try
            {
                // The modifying user is set before mapping so it travels into the entity passed to
                // Edit.
                Cargo.UserModified = idUserCurrent;           
                this._cargoApplication.Edit(Mapper.Map<CargoViewModel, Cargo>(Cargo));

                return Json(new { status = StatusReturn.Success.ToString(), description = "Cargo", message = Messages.EditSuccess });
            }
            catch (FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), description = "Cargo", message = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), description = "Cargo" , message = ex.Message });
            }
        }

        /// <summary>
        /// Deletes by id alone and reports through the same three-way status JSON as Create and
        /// Edit.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                this._cargoApplication.Delete(id);

                return Json(new { status = StatusReturn.Success.ToString(), description = "Cargo", message = Messages.DeleteSuccess });
            }
            catch (FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), description = "Cargo", message = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), description = "Cargo", message = ex.Message });
            }
        }

        /// <summary>
        /// Export has no try/catch, so a failure in Get, the mapping or PDF conversion propagates
        /// out of the action. TYPE_EXPORT chooses the format. "PDF" renders the Export view to
        /// HTML, converts it with PdfSharpConvert and returns it as Export.pdf. "XLS" returns the
        /// same view HTML with Excel download headers. Any other value, including null, renders the
        /// view inline.
        /// </summary>
        [HttpPost]
        public ActionResult Export(CargoFilterViewModel CargoViewModel)
        {

            var cargo = this._cargoApplication.Get(Mapper.Map<CargoFilterViewModel, Cargo>(CargoViewModel));
            var result = Mapper.Map<List<Cargo>, List<CargoViewModel>>(cargo);

            switch (CargoViewModel.TYPE_EXPORT)
            {
                case "PDF":
                    var ctx = RenderRazorViewToString("Export", result);
                    var pdfBytes = PdfSharpConvert(ctx);
                    var fileResult = new FileContentResult(pdfBytes, "application/pdf");
                    fileResult.FileDownloadName = "Export.pdf";
                    return fileResult;
                case "XLS":
                    // The headers are set on Response before the view is returned, so the rendered
                    // HTML is delivered as an attachment named Export.xls.
                    Response.AddHeader("content-disposition", "attachment; filename=Export.xls");
                    Response.ContentType = "application/ms-excel";
                    return View(result);
                default:
                    return View(result);
            }
        }
        #endregion
    }
}
