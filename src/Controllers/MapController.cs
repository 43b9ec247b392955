/*
 * Manages the MAP tree of navigation entries and assigns pages to those entries. Index loads every
 * map entry into a SeededCategories with a null Seed and wraps it in a MapViewModel. Create and
 * Edit build MAP entities by hand rather than through AutoMapper. GetPageByIdMap lists the pages
 * attached to an entry, and IncludePage reattaches a page by rewriting its ID_MAP. Only
 * GetPageByIdMap catches exceptions; the JSON actions let failures propagate.
 */
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels.Map;
using CORE.CrossCutting;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{   
    public class MapController : BaseController
    {
        public MapController
        (IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }

        [HttpGet]
        public ActionResult Index()
        {
            var Model = new MapViewModel();
            
            var category = _mapApplication.GetMap();

            // Seed is left null here, and the whole category list is handed to the view.
            SeededCategories Map = new SeededCategories
            {
                Seed = null,
                Categories = category
            };

            Model.Map = Map;

            return View(Model);
        }


        [HttpPost]
        public JsonResult Create(MapViewModel map)
        {           
            _mapApplication.Create(new MAP { DESCRIPTION = map.DESCRIPTION , ID_PARENT = map.ID_PARENT });

            return Json(new { status = StatusReturn.Success.ToString(), description = "Página", message = Messages.CreateSuccess });
        }

        [HttpPost]
        public JsonResult Edit(MapViewModel map)
        {
            // Editing always writes FL_ACTIVE as true, so saving an entry marks it active whatever
            // its previous state.
            _mapApplication.Edit(new MAP { ID_MAP = map.ID_MAP, DESCRIPTION = map.DESCRIPTION, ID_PARENT = map.ID_PARENT, FL_ACTIVE=true });

            return Json(new { status = StatusReturn.Success.ToString(), description = "Página", message = Messages.EditSuccess });
        }

        /// <summary>
        /// Id arrives as a string. A non-numeric value makes Convert.ToInt32 throw, which renders
        /// the error partial; a null Id converts to 0.
        /// </summary>
        [HttpGet]
        public ActionResult GetPageByIdMap(string Id) {

            try
            {
                var c = new ViewModelCustom();
                c.DDLPage =  DDLPage(-1,true);

                c.Pages = _pageApplication.GetPageByIdMap(Convert.ToInt32(Id));

                return PartialView("_ListMap", c);
            }
            catch (Exception e)
            {
                return PartialView("~/Views/Shared/_Error.cshtml", e.Message);
            }
        }


        [HttpPost]
        public JsonResult IncludePage(ViewModelCustom map)
        {
            // A page carries a single ID_MAP, so assigning it to IdPath moves it away from any
            // entry it belonged to before.
            var page = _pageApplication.GetPageById(map.IdPage);
            page.ID_MAP = map.IdPath;
            _pageApplication.Edit(page);

            return Json(new { status = StatusReturn.Success.ToString(), description = "Página", message = Messages.EditSuccess });
        }
    }

    /// <summary>
    /// Form model for the page-assignment partial: IdPage and IdPath identify the page and target
    /// map entry, and DDLPage feeds the page dropdown.
    /// </summary>
    public class ViewModelCustom {

        public int IdPage { get; set; }
        public int IdPath { get; set; }
        public SelectList DDLPage { get; set; }

        //Páginas desta rota
        public List<PAGE> Pages { get; set; }
    }

    /// <summary>
    /// Holder for the map list passed to the Index view together with an optional Seed.
    /// </summary>
    public class SeededCategories
    {
        public int? Seed { get; set; }

        public IList<MAP> Categories { get; set; }
    }
}
