/*
 * Serves the back-office screens for computer records: listing by filter, creating, editing and
 * deleting. Each POST maps its view model to the Computer entity with AutoMapper, passes it to the
 * computer service held by BaseController, and maps any results back. List and load actions answer
 * with views or partial views. Create, edit and delete answer with a JSON object: Result is the
 * name of a StatusReturn value, Title is a fixed label, and InfoReturn holds a success message or
 * the caught exception's text.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Computer;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    public class ComputerController : BaseController
    {

        /// <summary>
        /// Declares no fields of its own. All thirteen services go to BaseController in the same
        /// order, and members such as _computerApplication and idUserCurrent used below belong to
        /// the base.
        /// </summary>
        public ComputerController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View(new ComputerFilterViewModel());
        }

        [HttpPost]
        public ActionResult Index(ComputerFilterViewModel ComputerViewModel)
        {
            try
            {
                // The filter view model becomes a Computer entity so the service can query by its
                // fields. The returned list is then mapped back row by row for display.
                var resultService = this._computerApplication.Get(Mapper.Map<ComputerFilterViewModel, Computer>(ComputerViewModel));

                var result = Mapper.Map<List<Computer>, List<ComputerViewModel>>(resultService);

                // With three matches, the _ListComputer partial gets three rows. With none, the
                // shared not-found partial replaces an empty list.
                if (result.Count > 0)
                {
                    return PartialView("_ListComputer", result);
                }

                return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
            }
            catch (Exception ex)
            {
                // A failure in mapping or querying shows the shared error partial with only the
                // exception message.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View(new ComputerViewModel());
        }

        [HttpPost]
        public JsonResult Create(ComputerViewModel Computer)
        {
            try
            {
                // The current user id is stamped on the view model before mapping, so the entity
                // given to Create carries its creator.
                Computer.CREATE_USER = idUserCurrent;

                this._computerApplication.Create(Mapper.Map<ComputerViewModel, Computer>(Computer));

                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Computador", InfoReturn = Messages.CreateSuccess });
            }
            catch (FaultException fe)
            {
                // A FaultException from the service is reported as a Warning with its message.
                // Every other exception falls to the Error branch below.
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Computador", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Computador", InfoReturn = ex.Message });
            }
        }

        [HttpGet]
        public ActionResult Edit(int Id)
        {
            ComputerViewModel result = new ComputerViewModel();
            // A failed lookup shows its error message instead of the edit page.
            try
            {
                result = Mapper.Map<Computer, ComputerViewModel>(this._computerApplication.GetById(Id));
            }
            catch (Exception ex)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
            return View(result);
        }

        [HttpPost]
        public JsonResult Edit(ComputerViewModel Computer)
        {
            try
            {
                // Only USER_MODIFIED is set here. Every other value the entity holds comes from
                // the posted model as mapped.
                Computer.USER_MODIFIED = idUserCurrent;
                this._computerApplication.Edit(Mapper.Map<ComputerViewModel, Computer>(Computer));
                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Computador", InfoReturn = Messages.EditSuccess });
            }
            catch (FaultException fe)
            {
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Computador", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Computador", InfoReturn = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                // Only the id is sent. The reply is JSON with the same Success, Warning and Error
                // shape as Create and Edit, even though the method is typed as ActionResult.
                this._computerApplication.Delete(id);

                return Json(new { Result = StatusReturn.Success.ToString(), Title = "Computador", InfoReturn = Messages.DeleteSuccess });
            }
            catch (FaultException fe)
            {
                return Json(new { Result = StatusReturn.Warning.ToString(), Title = "Computador", InfoReturn = fe.Message });
            }
            catch (Exception ex)
            {
                return Json(new { Result = StatusReturn.Error.ToString(), Title = "Computador", InfoReturn = ex.Message });
            }
        }
    }
}
