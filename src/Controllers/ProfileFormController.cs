/*
 * Manages which profiles may reach which forms. ProfileXForm links are searched, created, edited
 * and deleted through the injected profile-form service. AutoMapper converts between view models
 * and entities, and the filter and edit pages get profile and form drop-downs. Searches return
 * list, not-found or error partials. Changes return a JSON status object: a warning for service
 * faults and an error otherwise. ExportToExcel runs the search again and writes the rows straight
 * to the response as an HTML table with an Excel content type and an attachment header.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.ProfileForm;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Mvc;
using System.Web;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CORE.BackOffice.UI.Controllers
{
    [Authorize]
    public class ProfileFormController : BaseController
    {
        public ProfileFormController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }
        [HttpGet]
        public ActionResult Index()
        {
            var profileForm = new ProfileFormFilterViewModel();
            // The filter page passes true as the drop-down flag, while Create and Edit pass false.
            profileForm.PROFILE = DDLProfile(null, true);
            profileForm.FORM = DDLForm(null, true);
           return View(profileForm);
        }

        [HttpPost]
        public ActionResult Index(ProfileFormFilterViewModel profileFormViewModel)
        {
            try
            {
                // The filter is mapped to a ProfileXForm entity as criteria for GetProfileForm.
                // The matches are mapped back to ProfileFormViewModel rows.
                var profileForm = _profileXFormApplication.GetProfileForm(Mapper.Map<ProfileFormFilterViewModel, ProfileXForm>(profileFormViewModel));
                var profileFormsView = Mapper.Map<List<ProfileXForm>, List<ProfileFormViewModel>>(profileForm);
                // Any match shows the list partial. None shows the shared not-found partial.
                if (profileFormsView.Count > 0)
                {
                    return PartialView("_ListProfileForm", profileFormsView);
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
            var profileForm = new ProfileFormViewModel();
            //carrega perfis
            profileForm.PROFILE = DDLProfile(null,false);
            //carrega formulários
            profileForm.FORM = DDLForm(null,false);
            return View(profileForm);
        }

        [HttpPost]
        public JsonResult Create(ProfileFormViewModel profileForm)
        {
            try
            {
                // The creating user's id overwrites any posted CREATE_USER before the view model
                // is mapped to the entity.
                profileForm.CREATE_USER = idUserCurrent;
                _profileXFormApplication.Create(Mapper.Map<ProfileFormViewModel,ProfileXForm>(profileForm));
                return Json(new { status = StatusReturn.Success.ToString(), table = "Acesso", msg = Messages.CreateSuccess });
            }
            catch (FaultException fex)
            {
                // Service faults become warnings. The general catch below must stay after this
                // one, because C# rejects a catch placed after a catch for its base type.
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Acesso", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(),table = "Acesso", msg = ex.Message });
            }
        }

        [HttpGet]
        public ActionResult Edit(int Id)
        {
            // The stored profile and form ids preselect the two drop-downs. This lookup has no try
            // block, so a failure here escapes the action.
            var profileForm = Mapper.Map<ProfileXForm,ProfileFormViewModel>(_profileXFormApplication.GetProfileFormById(Id));
            profileForm.PROFILE = DDLProfile(profileForm.ID_PROFILE, false);
            profileForm.FORM = DDLForm(profileForm.ID_FORM, false);
            return View(profileForm);
        }

        [HttpPost]
        public JsonResult Edit(ProfileFormViewModel profileForm)
        {
            try
            {
                // The modifying user is stamped before mapping. The posted form supplies every
                // other field.
                profileForm.USER_MODIFIED = idUserCurrent;
                _profileXFormApplication.Edit(Mapper.Map<ProfileFormViewModel, ProfileXForm>(profileForm));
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
                // Only the id reaches the service. Success and failure both answer in the JSON
                // status shape.
                _profileXFormApplication.Delete(id);
                return Json(new { status = StatusReturn.Success.ToString(), table = "Acesso", msg = Messages.DeleteSuccess });
            }
            catch (FaultException fex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Acesso", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), table = "Acesso", msg = ex.Message });
            }
        }
        
        [HttpPost]
        public ActionResult ExportToExcel(ProfileFormFilterViewModel profileFormViewModel) 
        {   
            //consulta os acessos
            var profileForm = _profileXFormApplication.GetProfileForm(Mapper.Map<ProfileFormFilterViewModel, ProfileXForm>(profileFormViewModel));
            // These are the same criteria and mapping as the POST Index, but here an empty list
            // still produces a file with no data rows.
            var profileXformsView = Mapper.Map<List<ProfileXForm>, List<ProfileFormViewModel>>(profileForm);
            GridView gv = new GridView();
            gv.DataSource = profileXformsView;
            gv.DataBind();
            // Buffered output is cleared and buffering is turned on, so the headers below can
            // still be set and the grid HTML alone forms the body.
            Response.ClearContent();
            Response.Buffer = true;
            Response.AddHeader("content-disposition", "attachment; filename=MyExcelFile.xls");
            Response.ContentType = "application/ms-excel";
            // An empty Charset leaves the charset out of the Content-Type header.
            Response.Charset = "";
            StringWriter objStringWriter = new StringWriter();
            HtmlTextWriter objHtmlTextWriter = new HtmlTextWriter(objStringWriter);
            // The grid is rendered in memory as an HTML table and written as the body. The file is
            // HTML that opens as a spreadsheet because of the .xls name and the content type.
            gv.RenderControl(objHtmlTextWriter);
            Response.Output.Write(objStringWriter.ToString());
            // Flush sends the headers and table to the client, and End then finishes the response.
            Response.Flush();
            Response.End();
            
            return View("Export");
        }        
    }
}
