/*
 * Serves as the shared base for back-office MVC controllers, holding the application services each
 * controller passes to one of three constructors. Before every action, OnActionExecuting runs a
 * machine and time check, reloads the session user, puts system branding into ViewBag, and turns
 * the action name plus the controller name into a profile permission test that either allows the
 * action or redirects. The ViewBag button flags it sets are what views read to show or hide
 * actions. The rest are helpers: HTML to PDF bytes, rendering a partial view to a string, and
 * dropdown builders that put a -1 placeholder item ahead of the data.
 */
using CORE.Application.Interfaces;
using CORE.Application.Services;
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using CORE.Domain.Interfaces.Services;
using CORE.Domain.Service;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using Core.Security;
using TheArtOfDev.HtmlRenderer.PdfSharp;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Info = Core.Security.Info;

namespace CORE.BackOffice.UI.Controllers
{
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// Set in OnActionExecuting only when a session user exists, so it keeps its default 0 for
        /// anonymous requests.
        /// </summary>
        public int idUserCurrent;
        public readonly IUserApplication _userApplication;
        public readonly IProfileApplication _profileApplication;
        public readonly IProfileXFormApplication _profileXFormApplication;
        public readonly IFuncionarioApplication _funcionarioApplication;
        public readonly IFormApplication _formApplication;
        public readonly IConfigurationApplication _configurationApplication;
        public readonly IPageApplication _pageApplication;
        public readonly IMapApplication _mapApplication;
        public readonly IProductApplication _productApplication;
        public readonly IProductTypeApplication _productTypeApplication;
        public readonly IComputerApplication _computerApplication;
        public readonly IComputerXProductApplication _ComputerXProductApplication;
        public readonly ICustomerXProductApplication _CustomerXProductApplication;
        public readonly IDocumentoApplication _documentoApplication;
        /// <summary>
        /// Unlike the injected services, these two are built here with their own DBCore instances,
        /// so they exist whichever constructor is used and DDLCargo and DDLLoja work for every
        /// derived controller.
        /// </summary>
        public ICargoApplication _cargoApplication = new CargoApplication(new CargoService(new CargoRepository(new DBCore())));
        public ILojaApplication _lojaApplication = new LojaApplication(new LojaService(new LojaRepository(new DBCore())));

        /// <summary>
        /// Smallest constructor: every field not passed here stays null, so DDLProfile, DDLForm,
        /// DDLComputer, DDLProduct, DDLProductType and DDLPage throw a NullReferenceException on a
        /// controller built this way.
        /// </summary>
        public BaseController(IUserApplication userApplication, IMapApplication mapApplication, IConfigurationApplication configurationApplication, IFuncionarioApplication funcionarioApplication)
        {
            _userApplication = userApplication;
            _mapApplication = mapApplication;
            _configurationApplication = configurationApplication;
            _funcionarioApplication = funcionarioApplication;
        }

        /// <summary>
        /// Assigns everything except _documentoApplication, which stays null for controllers using
        /// this overload.
        /// </summary>
        public BaseController(IUserApplication userApplication, IProfileApplication profileApplication, IProfileXFormApplication profileXFormApplication,
                                IFuncionarioApplication funcionarioApplication, IFormApplication formApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication,
                                IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication,
                                IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct)
        {
            _userApplication = userApplication;
            _profileApplication = profileApplication;
            _profileXFormApplication = profileXFormApplication;
            _funcionarioApplication = funcionarioApplication;
            _formApplication = formApplication;
            _configurationApplication = configurationApplication;
            _pageApplication = pageApplication;
            _mapApplication = mapApplication;
            _productApplication = productApplication;
            _productTypeApplication = productTypeApplication;
            _computerApplication = computerApplication;
            _ComputerXProductApplication = computerXProductApplication;
            _CustomerXProductApplication = customerXProduct;
        }

        /// <summary>
        /// Full overload: the same assignments as the previous constructor plus the document
        /// service.
        /// </summary>
        public BaseController(IUserApplication userApplication, IProfileApplication profileApplication, IProfileXFormApplication profileXFormApplication,
                                IFuncionarioApplication funcionarioApplication, IFormApplication formApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication,
                                IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct, IDocumentoApplication documentoApplication)
        {
            _userApplication = userApplication;
            _profileApplication = profileApplication;
            _profileXFormApplication = profileXFormApplication;
            _funcionarioApplication = funcionarioApplication;
            _formApplication = formApplication;
            _configurationApplication = configurationApplication;
            _pageApplication = pageApplication;
            _mapApplication = mapApplication;
            _productApplication = productApplication;
            _productTypeApplication = productTypeApplication;
            _computerApplication = computerApplication;
            _ComputerXProductApplication = computerXProductApplication;
            _CustomerXProductApplication = customerXProduct;
            _documentoApplication = documentoApplication;
        }

        /// <summary>
        /// Runs before every action of every derived controller, so whatever it puts in
        /// filterContext.Result or ViewBag applies across the whole back office.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            // The returned addresses are compared with BaseSecurity.MacAddress just below.
            string[] endereco = Info.GetEnderecosFisicos();

            // Sends the request to the login page when the current time has reached a fixed cutoff
            // or the address list lacks BaseSecurity.MacAddress; the method keeps running after
            // this block.
            if (Convert.ToDateTime("2021-01-30") <= DateTime.Now || !endereco.Contains(BaseSecurity.MacAddress))
            {
                filterContext.Result = new RedirectResult("~/Login/Index");
                base.OnActionExecuting(filterContext);
            }

            // The session slot "Usuario" holds the signed-in User; null means nobody is signed in.
            User _user = (User)filterContext.HttpContext.Session["Usuario"];

            if (_user != null)
            {
                // Replaces the session copy with whatever SignIn returns for a User carrying only
                // the login, so the permission checks below use that result; the session entry
                // itself is not written back here.
                _user = _userApplication.SignIn(new User { Login = _user.Login });
            }

            // Read on every request; the system color and name go to ViewBag for the layout.
            ConfigurationSystem configuration = _configurationApplication.GetConfiguration();

            ViewBag.color_system = configuration.ColorSystem;
            ViewBag.name_system = configuration.Name;

            string _actionName = filterContext.ActionDescriptor.ActionName;
            string controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
            bool existAccess = false;

            // Home, PageCustom and Account skip the profile permission checks; every other
            // controller name must match a Form.Name in the user's ProfileXForm entries. With no
            // session user the whole check is skipped and no redirect is set here.
            if ((controllerName != "Home") && (controllerName != "PageCustom") && (controllerName != "Account"))
            {
                if (_user != null)
                {
                    idUserCurrent = _user.IdUser;
                    // Upper-casing makes action matching case-insensitive, but
                    // Form.Name.Equals(controllerName) stays case-sensitive. Any action not listed
                    // leaves existAccess false and ends in AccessDenied, so a new action name on a
                    // protected controller needs a case here; for example an action "Save" on
                    // controller "Product" is denied for every profile.
                    switch (_actionName.ToUpper())
                    {
                        case "INDEXGET":
                        case "INDEX":
                            // Search permission opens the list page; once it is granted, export
                            // and upload are always shown, while create, delete and edit each
                            // follow their own flag.
                            existAccess = _user.Profile.ProfileXForm.Count(x => x.Form.Name.Equals(controllerName) && x.FlSearch == true) > 0;

                            if (existAccess)
                            {
                                ViewBag.btnExport = true;
                                ViewBag.btnUpload = true;
                                ViewBag.btnCreate = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlCreate == true);
                                ViewBag.btnDelete = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlDelete == true);
                                ViewBag.btnEdit = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlUpdate == true);
                            }

                            break;
                        case "DELETE":
                            // The delete permission both allows the action and drives the delete
                            // button.
                            existAccess = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlDelete == true);
                            ViewBag.btnDelete = existAccess;
                            break;
                        case "CREATE":
                            existAccess = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlCreate == true);

                            if (existAccess)
                            {
                                // Repeats the test that set existAccess, so btnSubmit is always
                                // true whenever it is assigned.
                                ViewBag.btnSubmit = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlCreate == true);
                            }
                            break;
                        case "EDIT":
                        case "INCLUDEPAGE":
                        case "FILEUPLOAD":
                        case "FILEDOWNLOAD":
                            // Edit, page inclusion and file upload and download all share the
                            // update flag.
                            existAccess = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlUpdate == true);

                            if (existAccess)
                            {
                                ViewBag.btnSubmit = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlUpdate == true);
                            }
                            break;
                        case "EXPORTTOEXCEL":
                        case "EXPORT":
                            // Both export actions share the search flag, the same one that opens
                            // the list page.
                            existAccess = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlSearch == true);

                            if (existAccess)
                            {
                                ViewBag.btnExport = _user.Profile.ProfileXForm.Any(x => x.Form.Name.Equals(controllerName) && x.FlSearch == true);
                            }
                            break;
                        // Any signed-in user may run this action, whatever the profile holds.
                        case "GETPAGEBYIDMAP":
                            existAccess = true;
                            ViewBag.btnExport = true;
                            break;
                        // Detail views are likewise open to any signed-in user, with export shown.
                        case "DETAIL":
                            existAccess = true;
                            ViewBag.btnExport = true;
                            break;
                    }

                    // A denied action is replaced by a redirect to the access denied page, so the
                    // action itself never runs.
                    if (!existAccess)
                    {
                        filterContext.Result = new RedirectResult("~/Home/AccessDenied");
                        base.OnActionExecuting(filterContext);
                    }
                }
            }
            else
            {
                // On the exempt controllers a signed-in user always gets the submit button.
                if (_user != null)
                {
                    idUserCurrent = _user.IdUser;
                    ViewBag.btnSubmit = true;
                }
            }

            // Filled for every signed-in request, exempt controllers included, from the user's
            // company id, so every view can read the list of experience deadlines.
            if (_user != null)
            {
                ViewBag.ListaPrazoExperiencia = _funcionarioApplication.PrazoDeExperienciaProximoDoVencimento(_user.IdCompany);
            }
        }

        /// <summary>
        /// Static, so it needs no controller instance: renders the HTML onto A4 pages with margin
        /// 20 through PdfGenerator and returns the saved document as a byte array.
        /// </summary>
        public static byte[] PdfSharpConvert(String html)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                var pdfDoc = PdfGenerator.GeneratePdf(html, PdfSharp.PageSize.A4, 20);
                pdfDoc.Save(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Produces a partial view as a string, for example to feed PdfSharpConvert. It overwrites
        /// ViewData.Model, so the controller's model changes for anything rendered afterwards in
        /// the same request.
        /// </summary>
        public string RenderRazorViewToString(string viewName, object model)
        {
            ViewData.Model = model;

            using (var sw = new StringWriter())
            {
                // Partial-view lookup only; when no view matches, viewResult.View is null and the
                // Render call below throws.
                var viewResult = ViewEngines.Engines.
                    FindPartialView(ControllerContext, viewName);
                var viewContext = new ViewContext(ControllerContext, viewResult.View,
                    ViewData, TempData, sw);
                viewResult.View.Render(viewContext, sw);
                // Hands the view back to its engine once rendering is finished, before the text is
                // read out.
                viewResult.ViewEngine.ReleaseView(ControllerContext, viewResult.View);
                return sw.GetStringBuilder().ToString();
            }
        }

        public SelectList DDLExperienciaVencer(int? idExperienciaVencer = -1, bool isSearch = true)
        {
            List<ExperienciaVencer> lstExperienciaVencer = new List<ExperienciaVencer>();

            if (isSearch)
            {
                lstExperienciaVencer.Add(new ExperienciaVencer { IdExperienciaVencer = -1, Nome = "Todos" });
            }
            else
            {
                lstExperienciaVencer.Add(new ExperienciaVencer { IdExperienciaVencer = -1, Nome = "Selecione" });
            }

            // ExperienciaVencer.Get is a static source on the entity type, so this list needs no
            // injected service.
            lstExperienciaVencer.AddRange(ExperienciaVencer.Get());

            SelectList result = new SelectList(lstExperienciaVencer, "IdExperienciaVencer", "Nome", idExperienciaVencer);

            return result;
        }

        /// <summary>
        /// Data comes from the static Estado.Get; selection matches on IdEstado, shown by Nome.
        /// </summary>
        public SelectList DDLEstado(int? idEstado = -1, bool isSearch = true)
        {
            List<Estado> lstEstado = new List<Estado>();

            if (isSearch)
            {
                lstEstado.Add(new Estado { IdEstado = -1, Nome = "Todos" });
            }
            else
            {
                lstEstado.Add(new Estado { IdEstado = -1, Nome = "Selecione" });
            }

            lstEstado.AddRange(Estado.Get());

            SelectList result = new SelectList(lstEstado, "IdEstado", "Nome", idEstado);

            return result;
        }

        /// <summary>
        /// Static TipoConta.Get source, same placeholder rule.
        /// </summary>
        public SelectList DDLTipoConta(int? idTipoConta = -1, bool isSearch = true)
        {
            List<TipoConta> lstTipoConta = new List<TipoConta>();

            if (isSearch)
            {
                lstTipoConta.Add(new TipoConta { IdTipoConta = -1, Nome = "Todos" });
            }
            else
            {
                lstTipoConta.Add(new TipoConta { IdTipoConta = -1, Nome = "Selecione" });
            }

            lstTipoConta.AddRange(TipoConta.Get());

            SelectList result = new SelectList(lstTipoConta, "IdTipoConta", "Nome", idTipoConta);

            return result;
        }

        /// <summary>
        /// Static EstadoCivil.Get source; the value field is IdEstadoCivil.
        /// </summary>
        public SelectList DDLEstadoCivil(int? idEstadoCivil = -1, bool isSearch = true)
        {
            List<EstadoCivil> lstEstadoCivil = new List<EstadoCivil>();

            if (isSearch)
            {
                lstEstadoCivil.Add(new EstadoCivil { IdEstadoCivil = -1, Nome = "Todos" });
            }
            else
            {
                lstEstadoCivil.Add(new EstadoCivil { IdEstadoCivil = -1, Nome = "Selecione" });
            }

            lstEstadoCivil.AddRange(EstadoCivil.Get());

            SelectList result = new SelectList(lstEstadoCivil, "IdEstadoCivil", "Nome", idEstadoCivil);

            return result;
        }

        /// <summary>
        /// Static Sexo.Get source, keyed by IdSexo.
        /// </summary>
        public SelectList DDLSexo(int? idSexo = -1, bool isSearch = true)
        {
            List<Sexo> lstSexo = new List<Sexo>();

            if (isSearch)
            {
                lstSexo.Add(new Sexo { IdSexo = -1, Nome = "Todos" });
            }
            else
            {
                lstSexo.Add(new Sexo { IdSexo = -1, Nome = "Selecione" });
            }

            lstSexo.AddRange(Sexo.Get());

            SelectList result = new SelectList(lstSexo, "IdSexo", "Nome", idSexo);

            return result;
        }

        /// <summary>
        /// Depends on _profileApplication, which only the two larger constructors assign; the text
        /// field is Name, not Nome.
        /// </summary>
        public SelectList DDLProfile(int? idProfile = -1, bool isSearch = true)
        {
            List<Profile> lstProfile = new List<Profile>();

            if (isSearch)
            {
                lstProfile.Add(new Profile { IdProfile = -1, Name = "Todos" });
            }
            else
            {
                lstProfile.Add(new Profile { IdProfile = -1, Name = "Selecione" });
            }

            lstProfile.AddRange(_profileApplication.Get());

            SelectList result = new SelectList(lstProfile, "IdProfile", "Name", idProfile);

            return result;
        }

        /// <summary>
        /// Depends on _formApplication from the larger constructors; items show Descricao.
        /// </summary>
        public SelectList DDLForm(int? idForm = -1, bool isSearch = true)
        {
            List<Form> lstForm = new List<Form>();

            if (isSearch)
            {
                lstForm.Add(new Form { IdForm = -1, Descricao = "Todos" });
            }
            else
            {
                lstForm.Add(new Form { IdForm = -1, Descricao = "Selecione" });
            }

            lstForm.AddRange(_formApplication.Get());

            SelectList result = new SelectList(lstForm, "IdForm", "Descricao", idForm);
            return result;
        }

        /// <summary>
        /// Depends on _computerApplication; items show Description.
        /// </summary>
        public SelectList DDLComputer(int? idComputer = -1, bool isSearch = true)
        {
            List<Computer> lstComputer = new List<Computer>();

            if (isSearch)
            {
                lstComputer.Add(new Computer { IdComputer = -1, Description = "Todos" });
            }
            else
            {
                lstComputer.Add(new Computer { IdComputer = -1, Description = "Selecione" });
            }

            lstComputer.AddRange(_computerApplication.Get());

            SelectList result = new SelectList(lstComputer, "IdComputer", "Description", idComputer);

            return result;
        }

        /// <summary>
        /// Depends on _productApplication; items show Descricao.
        /// </summary>
        public SelectList DDLProduct(int? idProduct = -1, bool isSearch = true)
        {
            List<Product> lstProduct = new List<Product>();

            if (isSearch)
            {
                lstProduct.Add(new Product { IdProduct = -1, Descricao = "Todos" });
            }
            else
            {
                lstProduct.Add(new Product { IdProduct = -1, Descricao = "Selecione" });
            }

            lstProduct.AddRange(_productApplication.Get());

            SelectList result = new SelectList(lstProduct, "IdProduct", "Descricao", idProduct);

            return result;
        }

        /// <summary>
        /// Uses the field-built _cargoApplication, so it works with every constructor.
        /// </summary>
        public SelectList DDLCargo(int? idCargo = -1, bool isSearch = true)
        {
            List<Cargo> lstCargo = new List<Cargo>();

            if (isSearch)
            {
                lstCargo.Add(new Cargo { IdCargo = -1, Nome = "Todos" });
            }
            else
            {
                lstCargo.Add(new Cargo { IdCargo = -1, Nome = "Selecione" });
            }

            lstCargo.AddRange(_cargoApplication.Get());

            SelectList result = new SelectList(lstCargo, "IdCargo", "Nome", idCargo);

            return result;
        }

        /// <summary>
        /// Uses the field-built _lojaApplication, so it also works with every constructor.
        /// </summary>
        public SelectList DDLLoja(int? idLoja = -1, bool isSearch = true)
        {
            List<Loja> lstLoja = new List<Loja>();

            if (isSearch)
            {
                lstLoja.Add(new Loja { IdLoja = -1, Nome = "Todos" });
            }
            else
            {
                lstLoja.Add(new Loja { IdLoja = -1, Nome = "Selecione" });
            }

            lstLoja.AddRange(_lojaApplication.Get());

            SelectList result = new SelectList(lstLoja, "IdLoja", "Nome", idLoja);

            return result;
        }

        /// <summary>
        /// Depends on _productTypeApplication; items show Name.
        /// </summary>
        public SelectList DDLProductType(int? idProductType = -1, bool isSearch = true)
        {
            List<ProductType> lstProductType = new List<ProductType>();

            if (isSearch)
            {
                lstProductType.Add(new ProductType { IdProductType = -1, Name = "Todos" });
            }
            else
            {
                lstProductType.Add(new ProductType { IdProductType = -1, Name = "Selecione" });
            }

            lstProductType.AddRange(_productTypeApplication.Get());

            SelectList result = new SelectList(lstProductType, "IdProductType", "Name", idProductType);

            return result;
        }

        /// <summary>
        /// Ignores isSearch: the placeholder is always "Selecione". The entity uses upper-case
        /// ID_PAGE and NAME_MENU as its value and text fields.
        /// </summary>
        public SelectList DDLPage(int? idPage = -1, bool isSearch = true)
        {
            List<PAGE> lstPage = new List<PAGE>();

            lstPage.Add(new PAGE { ID_PAGE = -1, NAME_MENU = "Selecione" });

            lstPage.AddRange(_pageApplication.GetPage());

            SelectList result = new SelectList(lstPage, "ID_PAGE", "NAME_MENU", idPage);

            return result;
        }

        /// <summary>
        /// Despite the parameter name, the items are Funcionario records from
        /// _funcionarioApplication, keyed by IdFuncionario and shown by Nome.
        /// </summary>
        public SelectList DDLCustomer(int? idCustomer = -1, bool isSearch = true)
        {
            List<Funcionario> lstCustomer = new List<Funcionario>();

            if (isSearch)
            {
                lstCustomer.Add(new Funcionario { IdFuncionario = -1, Nome = "Todos" });
            }
            else
            {
                lstCustomer.Add(new Funcionario { IdFuncionario = -1, Nome = "Selecione" });
            }

            lstCustomer.AddRange(_funcionarioApplication.Get());

            SelectList result = new SelectList(lstCustomer, "IdFuncionario", "Nome", idCustomer);

            return result;
        }
    }
}
