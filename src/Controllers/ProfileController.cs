/*
 * Profile maintenance screens plus an export. Search, create, edit and delete all follow one
 * pattern: AutoMapper converts between view models and Profile entities around calls to the
 * injected profile service. Searches return list partials and changes return JSON status replies.
 * Export runs the same search as Index, and the requested type decides the output: a PDF download,
 * an Excel-labelled download of the rendered view, or the plain view.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Profile;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using Profile = CORE.Domain.Entities.Profile;

namespace CORE.BackOffice.UI.Controllers
{
    public class ProfileController : BaseController
    {        
        /// <summary>
        /// Forwards all thirteen services to the base controller. Only the profile service and the
        /// base helpers are used here.
        /// </summary>
        public ProfileController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }
        [HttpGet]
        public ActionResult Index()
        {
            // Unlike the customer-product and access filters, this one fills no drop-down lists,
            // so the page starts from an empty model.
            return View(new ProfileFilterViewModel());
        }
        [HttpPost]
        public ActionResult Index(ProfileFilterViewModel profileViewModel)
        {
            try
            {
                // The filter is mapped to a Profile entity to serve as search criteria. The
                // returned list is mapped back to ProfileViewModel rows.
                var profile = _profileApplication.Get(Mapper.Map<ProfileFilterViewModel, Profile>(profileViewModel));
                var lprofileViewModel = Mapper.Map<List<Profile>, List<ProfileViewModel>>(profile);
                // Zero matches show the shared not-found partial instead of an empty list.
                if (lprofileViewModel.Count > 0)
                {
                    return PartialView("_ListProfile", lprofileViewModel);
                }
                return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
            }
            catch (Exception ex)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
            
        }

        [HttpGet]
        public ActionResult Create()
        {
            var profile = new ProfileViewModel();
            return View(profile);
        }
        [HttpPost]
        public JsonResult Create(ProfileViewModel profile)
        {
            try
            {               
                // This view model names the field CreateUser rather than CREATE_USER. It receives
                // idUserCurrent before mapping, replacing any posted value.
                profile.CreateUser = idUserCurrent;
                _profileApplication.Create(Mapper.Map<ProfileViewModel, Profile>(profile));
                return Json(new { status = StatusReturn.Success.ToString(), table = "Perfil", msg = Messages.CreateSuccess });
            }
            catch (FaultException fex)
            {
                // Service faults are reported with a warning status. Other exceptions are caught
                // below with an error status, in the same JSON shape.
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Perfil", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), table = "Perfil", msg = ex.Message });
            }
        }

        [HttpGet]
        public ActionResult Edit(int Id)
        {            
            var profile = new ProfileViewModel();
            // If loading fails, the error message is shown instead of a blank form.
            try
            {
                // On success the full Edit view is returned. On failure the catch below returns
                // only the error partial.
                profile = Mapper.Map<Profile, ProfileViewModel>(_profileApplication.GetById(Id));
            }
            catch (Exception ex)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
            return View(profile);
        }

        [HttpPost]
        public JsonResult Edit(ProfileViewModel profile)
        {
            try
            {
                // Only the modifying user is stamped here. All other fields come from the posted
                // form.
                profile.USER_MODIFIED = idUserCurrent;
                _profileApplication.Edit(Mapper.Map<ProfileViewModel, Profile>(profile));
                return Json(new { status = StatusReturn.Success.ToString(), table = "Perfil", msg = Messages.EditSuccess });
            }
            catch (FaultException fex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Perfil", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), table = "Perfil", msg = ex.Message });
            }
        }
        
        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                // A failed delete is reported through the JSON status, so the page stays in place.
                _profileApplication.Delete(id);
                return Json(new { status = StatusReturn.Success.ToString(), table = "Perfil", msg = Messages.DeleteSuccess });
            }
            catch (FaultException fex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Perfil", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), table = "Perfil", msg = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult Export(ProfileFilterViewModel profileViewModel)
        {
            // This search matches the POST Index, but it has no try block. An empty result is not
            // special-cased, so the export views receive an empty list.
            var profile = _profileApplication.Get(Mapper.Map<ProfileFilterViewModel, Profile>(profileViewModel));
            var lprofileViewModel = Mapper.Map<List<Profile>, List<ProfileViewModel>>(profile);
            // The match is exact and case-sensitive. Only "PDF" and "XLS" are recognised, so "pdf"
            // or a null TYPE_EXPORT falls to the default branch and renders the view inline.
            switch(profileViewModel.TYPE_EXPORT)
            {
                case "PDF":
                    // The Export view is rendered to an HTML string by the base helper.
                    // PdfSharpConvert then turns that HTML into PDF bytes, sent as a download
                    // named Export.pdf.
                    string view = RenderRazorViewToString("Export", lprofileViewModel);
                    byte[] file = PdfSharpConvert(view);
                    FileResult fileResult = new FileContentResult(file, "application/pdf");
                    fileResult.FileDownloadName = "Export.pdf";
                    return fileResult;
                case "XLS":                    
                    // These headers are set on the response before the view result runs. The same
                    // Export view HTML is therefore downloaded as Export.xls with an Excel content
                    // type, without conversion.
                    Response.AddHeader("content-disposition", "attachment; filename=Export.xls");
                    Response.ContentType = "application/ms-excel";
                    return View(lprofileViewModel);
                default:
                    return View(lprofileViewModel);
            }
            
            
        }        

    }
}
