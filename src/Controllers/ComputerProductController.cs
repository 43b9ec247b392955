/*
 * Serves the back-office screens that link computers to products: a filter page, create and edit
 * forms, and delete. Each action uses AutoMapper to map between view models and the
 * ComputerXProduct entity, and passes the entity to the computer-product service inherited from
 * BaseController. GET actions render pages whose drop-down lists come from base helpers. POST
 * writes answer with a JSON object of status, title and message, where service faults become
 * Warning and other exceptions become Error. The filter POST returns a partial view, so it is
 * meant to be loaded into the Index page rather than opened directly.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using AutoMapper;

using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.ComputerProduct;
using CORE.CrossCutting;
using CORE.Domain.Entities;

namespace CORE.BackOffice.UI.Controllers
{
    /// <summary>
    /// Applies to every action in this controller, so unauthenticated requests never reach the
    /// service calls.
    /// </summary>
    [Authorize]
    public class ComputerProductController : BaseController
    {
        /// <summary>
        /// Takes the full set of application services only to forward them to BaseController; the
        /// actions here use the inherited computer-product service and the drop-down helpers.
        /// </summary>
        public ComputerProductController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct) { }

        #region Listagem  
        /// <summary>
        /// Listagem Produto x cpu
        /// </summary>
        [HttpGet]
        public ActionResult Index()
        {
            // The filter page passes true as the second drop-down argument, while the create and
            // edit forms pass false, so the filter lists can be built differently from the form
            // lists.
            return View(new ComputerProductFilterViewModel() { Computer = DDLComputer(null, true), Product = DDLProduct(null, true) });
        }

        /// <summary>
        /// Retorno da listagem Produto x Hardware
        /// </summary>
        [HttpPost]
        public ActionResult Index(ComputerProductFilterViewModel ComputerProductViewModel)
        {
            try
            {
                // The filter view model is mapped onto a ComputerXProduct that serves as the
                // search criteria, and the service returns the matching links.
                List<ComputerXProduct> computerXProducts = _ComputerXProductApplication.GetComputerProduct(Mapper.Map<ComputerProductFilterViewModel, ComputerXProduct>(ComputerProductViewModel));

                List<ComputerProductViewModel> result = Mapper.Map<List<ComputerXProduct>, List<ComputerProductViewModel>>(computerXProducts);
                // An empty result gets the shared not-found partial instead of an empty table.
                if (result.Count > 0)
                {
                    return PartialView("_ListComputerProduct", result);
                }
                else
                {
                    return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
                }

            }
            catch (Exception ex)
            {
                // A failure in the search or the mapping becomes the error partial with the
                // exception message, so the caller still receives HTML.
                return PartialView("~/Views/Shared/_Error.cshtml", ex.Message);
            }
        }
        #endregion

        #region Cadastro
        /// <summary>
        /// Retorna o form de cadastro de Produto x Hardware
        /// </summary>
        [HttpGet]
        public ActionResult Create()
        {
            // Nothing is preselected on a new record, since null is passed as the selected id for
            // both lists.
            ComputerProductViewModel ComputerProductView = new ComputerProductViewModel()
            {
                Computer = DDLComputer(null, false),
                Product = DDLProduct(null, false)
            };

            return View(ComputerProductView);
        }

        /// <summary>
        /// Faz a gravação de Produto x Hardware
        /// </summary>
        [HttpPost]
        public JsonResult Create(ComputerProductViewModel ComputerProduct)
        {
            try
            {
                // The current user is stamped on the view model before mapping, because only the
                // mapped entity is passed to the service.
                ComputerProduct.CREATE_USER = idUserCurrent;
                _ComputerXProductApplication.Create(Mapper.Map<ComputerProductViewModel, ComputerXProduct>(ComputerProduct));
                return Json(new { status = StatusReturn.Success.ToString(), title = "Produto x CPU", msg = Messages.CreateSuccess });
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // A WCF FaultException is reported as a Warning. This catch must stay above the
                // general one, because C# rejects a catch for a derived type placed after a catch
                // for its base type.
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Produto x CPU", msg = ex.Message });
            }
            catch (Exception ex)
            {
                // Any other exception becomes an Error status carrying its raw message.
                return Json(new { status = StatusReturn.Error.ToString(), title = "Produto x CPU", msg = ex.Message });
            }
        }
        #endregion

        #region Edição
        /// <summary>
        /// Retorna form de edição de Produto x Hardware
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int Id)
        {
            // This action has no try/catch, so a failed lookup or mapping escapes it instead of
            // rendering the error partial that the filter uses.
            ComputerProductViewModel _ComputerProductViewModel = Mapper.Map<ComputerXProduct, ComputerProductViewModel>(_ComputerXProductApplication.GetComputerProductById(Id));
            // The stored computer and product ids are passed in so both lists open on the record's
            // current values.
            _ComputerProductViewModel.Computer = DDLComputer(_ComputerProductViewModel.IdComputer, false);
            _ComputerProductViewModel.Product = DDLProduct(_ComputerProductViewModel.IdProduct, false);


            return View(_ComputerProductViewModel);
        }

        /// <summary>
        /// Faz a atualização do registro de Produto x Hardware
        /// </summary>
        [HttpPost]
        public JsonResult Edit(ComputerProductViewModel ComputerProduct)
        {
            try
            {
                // Only the modifying user is stamped here; CREATE_USER is not set by this action.
                ComputerProduct.USER_MODIFIED = idUserCurrent;
                _ComputerXProductApplication.Edit(Mapper.Map<ComputerProductViewModel, ComputerXProduct>(ComputerProduct));
                return Json(new { status = StatusReturn.Success.ToString(), title = "Produto x CPU", msg = Messages.EditSuccess });
            }
            catch (System.ServiceModel.FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Produto x CPU", msg = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), title = "Produto x CPU", msg = ex.Message });
            }

        }
        #endregion

        #region Deletar
        /// <summary>
        /// Returns JSON like the other writes: Success when the row is removed, Warning when the
        /// service raises a fault, and Error for anything else.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                _ComputerXProductApplication.Delete(id);
                return Json(new { status = StatusReturn.Success.ToString(), title = "Produto x CPU", msg = Messages.DeleteSuccess });

            }
            catch (System.ServiceModel.FaultException ex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), title = "Produto x CPU", msg = ex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), title = "Produto x CPU", msg = ex.Message });

            }
        }
        #endregion

    }
}
