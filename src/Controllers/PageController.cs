/*
 * Handles back-office search, create and edit for PAGE records, following the same pattern as the
 * Cargo controller. The filter or view model is mapped to PAGE with AutoMapper and sent to
 * _pageApplication. Search answers with a partial, and Create and Edit answer with status JSON.
 * Create and Edit turn off request validation, so posted fields may contain HTML markup.
 * PageCustomController later renders the stored CONTENT by URL.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Page;
using CORE.Domain.Entities;
using CORE.CrossCutting;
using System.ServiceModel;

namespace CORE.BackOffice.UI.Controllers
{
    public class PageController : BaseController
    {
        public PageController
        (IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }


        [HttpGet]
        public ActionResult Index()
        {
            return View(new PageFilterViewModel());
        }

        #region POST's

        /// <summary>
        /// The filter becomes a PAGE example passed to GetPage. Matches render _ListPage, no rows
        /// render the not-found partial, and exceptions render the error partial with their
        /// message.
        /// </summary>
        [HttpPost]
        public ActionResult Index(PageFilterViewModel pageViewModel)
        {
            try
            {
                var page = _pageApplication.GetPage(Mapper.Map<PageFilterViewModel, PAGE>(pageViewModel));
                var result = Mapper.Map<List<PAGE>, List<PageViewModel>>(page);
                if (result.Count > 0)
                    return PartialView("_ListPage", result);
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
            return View(new PageViewModel());
        }

        /// <summary>
        /// ValidateInput(false) stops ASP.NET request validation from rejecting the posted page
        /// markup.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Create(PageViewModel page)
        {
            try
            {
                // The creator is stamped before mapping so CREATE_USER reaches the entity passed
                // to Create.
                page.CREATE_USER = this.idUserCurrent;
                _pageApplication.Create(Mapper.Map<PageViewModel, PAGE>(page));

                return Json(new { status = StatusReturn.Success.ToString(), description = "Página", message = Messages.CreateSuccess });
            }
            catch (FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), description = "Página", message = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), description = "Página", message = ex.Message });
            }
        }

        /// <summary>
        /// Loads the page by id for the edit form, or returns the error partial if loading throws.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int Id)
        {
            var pageViewModel = new PageViewModel();
            try
            {
                pageViewModel = Mapper.Map<PAGE, PageViewModel>(_pageApplication.GetPageById(Id));
            }
            catch (Exception e)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", e.Message);
            }
            return View(pageViewModel);
        }

        /// <summary>
        /// Validation is disabled for the same reason as in Create: edited content may carry HTML.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Edit(PageViewModel page)
        {
            try
            {
                // USER_MODIFIED is set before mapping so the entity records who made the change.
                page.USER_MODIFIED = idUserCurrent;           
                _pageApplication.Edit(Mapper.Map<PageViewModel, PAGE>(page));

                return Json(new { status = StatusReturn.Success.ToString(), description = "Página", message = Messages.EditSuccess });
            }
            catch (FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), description = "Página", message = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), description = "Página" , message = ex.Message });
            }
        }

        #endregion
    }
}
