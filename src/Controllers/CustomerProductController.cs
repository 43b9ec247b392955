/*
 * Back-office screens for customer-to-product links. The GET actions build view models with
 * customer and product drop-down lists. The POST actions use AutoMapper to turn view models into
 * CustomerXProduct entities and pass them to the injected customer-product service. A search
 * returns a list partial, a not-found partial or an error partial. Create, edit and delete reply
 * with a JSON object of status, table label and message. Service faults come back as warnings and
 * any other exception as an error.
 */
using AutoMapper;
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.CustomerProduct;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    [Authorize]
    public class CustomerProductController : BaseController
    {
        /// <summary>
        /// Takes all thirteen services the base controller needs and passes them on unchanged. This
        /// controller itself reads only the customer-product service and the base helpers.
        /// </summary>
        public CustomerProductController(IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }
        [HttpGet]
        public ActionResult Index()
        {
            var customerProduct = new CustomerProductFilterViewModel();
            // The filter screen passes true as the second drop-down argument, while Create and
            // Edit pass false, so the search lists and the data-entry lists differ by that flag.
            customerProduct.Customer = DDLCustomer(null, true);
            customerProduct.Product = DDLProduct(null, true);
            return View(customerProduct);
        }

        [HttpPost]
        public ActionResult Index(CustomerProductFilterViewModel CustomerProductViewModel)
        {
            try
            {            
                // The filter view model is mapped onto a CustomerXProduct entity, which is the
                // criteria object the service search takes. The matching entities are then mapped
                // back to view models for the list partial.
                var CustomerProduct = _CustomerXProductApplication.GetCustomerProduct(Mapper.Map<CustomerProductFilterViewModel, CustomerXProduct>(CustomerProductViewModel));
                var CustomerProductsView = Mapper.Map<List<CustomerXProduct>, List<CustomerProductViewModel>>(CustomerProduct);
                // An empty result gives the shared not-found partial rather than an empty table.
                if (CustomerProductsView.Count > 0)
                {
                    return PartialView("_ListCustomerProduct", CustomerProductsView);
                }
                return PartialView("~/Views/Shared/_MessageRegisterNotFound.cshtml");
            }
            catch (Exception ex)
            {
                return PartialView("~/Views/Shared/_Error.cshtml",ex.Message);
            }
            
        }

        [HttpGet]
        public ActionResult Create()
        {
            var CustomerProduct = new CustomerProductViewModel();
            CustomerProduct.Customer = DDLCustomer(null, false);
            CustomerProduct.Product = DDLProduct(null, false);
            return View(CustomerProduct);
        }

        [HttpPost]
        public JsonResult Create(CustomerProductViewModel CustomerProduct)
        {
            try
            {                
                // The acting user's id is set on the view model before mapping so it travels into
                // the entity sent to the service. Any CREATE_USER value posted by the form is
                // overwritten.
                CustomerProduct.CREATE_USER = idUserCurrent;
                _CustomerXProductApplication.Create(Mapper.Map<CustomerProductViewModel, CustomerXProduct>(CustomerProduct));
                return Json(new { status = StatusReturn.Success.ToString(), table = "Cliente x Produto", msg = Messages.CreateSuccess });
            }
            catch (FaultException fex)
            {
                // FaultException is reported as a warning, not an error. This catch must stay
                // before the general one, because C# rejects a catch clause placed after a catch
                // for its base type.
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Cliente x Produto", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), table = "Cliente x Produto", msg = ex.Message });
            }
        }

        [HttpGet]
        public ActionResult Edit(int Id)
        {
            // This lookup has no try block, so an exception from GetCustomerProductById or from
            // the mapping escapes the action. The stored customer and product ids preselect the
            // drop-downs.
            var CustomerProduct = Mapper.Map<CustomerXProduct,CustomerProductViewModel>(_CustomerXProductApplication.GetCustomerProductById(Id));
            CustomerProduct.Customer = DDLCustomer(CustomerProduct.IdCustomer, false);
            CustomerProduct.Product = DDLProduct(CustomerProduct.IdProduct, false);            
            return View(CustomerProduct);
        }

        [HttpPost]
        public JsonResult Edit(CustomerProductViewModel CustomerProduct)
        {
            try
            {
                // On edit only USER_MODIFIED is stamped. The rest of the record comes from the
                // posted form through the mapping.
                CustomerProduct.USER_MODIFIED = idUserCurrent;
                _CustomerXProductApplication.Edit(Mapper.Map<CustomerProductViewModel, CustomerXProduct>(CustomerProduct));
                return Json(new { status = StatusReturn.Success.ToString(), table = "Cliente x Produto", msg = Messages.EditSuccess });
            }
            catch (FaultException fex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Cliente x Produto", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), table = "Cliente x Produto", msg = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            try
            {
                // Only the id is sent to the service. A failure is reported in the same JSON shape
                // as create and edit.
                _CustomerXProductApplication.Delete(id);
                return Json(new { status = StatusReturn.Success.ToString(), table = "Cliente x Produto", msg = Messages.DeleteSuccess });
            }
            catch (FaultException fex)
            {
                return Json(new { status = StatusReturn.Warning.ToString(), table = "Cliente x Produto", msg = fex.Message });
            }
            catch (Exception ex)
            {
                return Json(new { status = StatusReturn.Error.ToString(), table = "Cliente x Produto", msg = ex.Message });
            }
        }
    }
}
