/*
 * Drive each back-office register controller through a full round trip against the database. Each
 * test creates a row with a fresh name from Web.Unique, finds it through Index with a filter, and
 * opens and saves it through both Edit overloads. It then deletes the row and expects Index to
 * answer with the shared not-found partial. The steps must run in that order because later steps
 * reuse the id read back from the filtered list. Link screens first create their parent row
 * through the application layer to get an id, and the last test checks that a database rejection
 * comes back as an Error status carrying the database message.
 */
using CORE.BackOffice.UI.Controllers;
using CORE.BackOffice.UI.ViewModels.Cargo;
using CORE.BackOffice.UI.ViewModels.Computer;
using CORE.BackOffice.UI.ViewModels.ComputerProduct;
using CORE.BackOffice.UI.ViewModels.CustomerProduct;
using CORE.BackOffice.UI.ViewModels.Form;
using CORE.BackOffice.UI.ViewModels.Loja;
using CORE.BackOffice.UI.ViewModels.Product;
using CORE.BackOffice.UI.ViewModels.ProductType;
using CORE.BackOffice.UI.ViewModels.Profile;
using CORE.BackOffice.UI.ViewModels.ProfileForm;
using System.Linq;
using System.Web.Mvc;
using Xunit;

namespace CORE.BackOffice.UI.Tests
{
    /// <summary>
    /// Create, filter, edit and delete through each register screen, on PostgreSQL.
    /// </summary>
    public class CrudTests
    {
        /// <summary>
        /// Index answers with this partial view, instead of a list, when the filter matches no row;
        /// each test's last step expects it to prove the delete took effect.
        /// </summary>
        private const string NotFound = "~/Views/Shared/_MessageRegisterNotFound.cshtml";

        [Fact]
        public void Cargo()
        {
            // Each test builds its own controller from Web.Controller and keeps it for every step,
            // so all steps share one controller instance.
            var controller = Web.Controller<CargoController>();
            string name = Web.Unique();

            Assert.Equal("Success", Web.Status(controller.Create(new CargoViewModel { Nome = name })));
            // Substring(2, 6) needs a name of at least 8 characters. Filtering by a lowered inner
            // fragment makes the test also prove that Index matches part of the name regardless of
            // case. Assert.Single fails if the filter hit more than one row.
            var row = Assert.Single(Web.Rows<CargoViewModel>(controller.Index(new CargoFilterViewModel { Nome = name.Substring(2, 6).ToLower() })));
            // The GET Edit overload loads the row by id into the form model, so the name read back
            // here is the stored one.
            Assert.Equal(name, ((CargoViewModel)((ViewResult)controller.Edit(row.IdCargo)).Model).Nome);
            Assert.Equal("Success", Web.Status(controller.Edit(new CargoViewModel { IdCargo = row.IdCargo, Nome = name + "b" })));
            // The filter is still the old name, which is a prefix of name + "b", so the renamed
            // row is found by the same partial match. Single proves the edit updated the row
            // rather than adding one.
            Assert.Equal(name + "b", Web.Rows<CargoViewModel>(controller.Index(new CargoFilterViewModel { Nome = name })).Single().Nome);
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdCargo)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new CargoFilterViewModel { Nome = name })).ViewName);
        }

        [Fact]
        public void AnEmptyFilterListsEveryRow()
        {
            var controller = Web.Controller<CargoController>();
            // An empty filter must list exactly as many rows as the application layer's unfiltered
            // Get returns, including seeded ones such as the Gerente cargo checked next.
            Assert.Equal(controller._cargoApplication.Get().Count, Web.Rows<CargoViewModel>(controller.Index(new CargoFilterViewModel())).Count);
            Assert.Contains(Web.Rows<CargoViewModel>(controller.Index(new CargoFilterViewModel())), c => c.Nome == "Gerente");
        }

        [Fact]
        public void Loja()
        {
            var controller = Web.Controller<LojaController>();
            string name = Web.Unique();

            Assert.Equal("Success", Web.Status(controller.Create(new LojaViewModel { Nome = name })));
            var row = Assert.Single(Web.Rows<LojaViewModel>(controller.Index(new LojaFilterViewModel { Nome = name })));
            Assert.Equal("Success", Web.Status(controller.Edit(new LojaViewModel { IdLoja = row.IdLoja, Nome = name + "b" })));
            // Here the edit is saved before the form is read back, so the name read back proves
            // the POST Edit stored the new value.
            Assert.Equal(name + "b", ((LojaViewModel)((ViewResult)controller.Edit(row.IdLoja)).Model).Nome);
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdLoja)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new LojaFilterViewModel { Nome = name })).ViewName);
        }

        [Fact]
        public void Computer()
        {
            var controller = Web.Controller<ComputerController>();
            string name = Web.Unique();

            Assert.Equal("Success", Web.Status(controller.Create(new ComputerViewModel { Description = name })));
            var row = Assert.Single(Web.Rows<ComputerViewModel>(controller.Index(new ComputerFilterViewModel { Description = name })));
            Assert.Equal("Success", Web.Status(controller.Edit(new ComputerViewModel { IdComputer = row.IdComputer, Description = name + "b" })));
            Assert.Equal(name + "b", ((ComputerViewModel)((ViewResult)controller.Edit(row.IdComputer)).Model).Description);
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdComputer)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new ComputerFilterViewModel { Description = name })).ViewName);
        }

        [Fact]
        public void ProductType()
        {
            var controller = Web.Controller<ProductTypeController>();
            string name = Web.Unique();

            Assert.Equal("Success", Web.Status(controller.Create(new ProductTypeViewModel { Name = name })));
            var row = Assert.Single(Web.Rows<ProductTypeViewModel>(controller.Index(new ProductTypeFilterViewModel { Name = name })));
            Assert.Equal("Success", Web.Status(controller.Edit(new ProductTypeViewModel { IdProductType = row.IdProductType, Name = name + "b" })));
            Assert.Equal(name + "b", ((ProductTypeViewModel)((ViewResult)controller.Edit(row.IdProductType)).Model).Name);
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdProductType)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new ProductTypeFilterViewModel { Name = name })).ViewName);
        }

        [Fact]
        public void Product()
        {
            var controller = Web.Controller<ProductController>();
            string name = Web.Unique();

            // The GET Create overload fills the drop-downs: each starts with a Selecione
            // placeholder, and the customer list's first real entry is the seeded customer with id
            // 1 used below.
            var form = (ProductViewModel)((ViewResult)controller.Create()).Model;
            Assert.Equal("Selecione", form.ProductType.First().Text);
            Assert.Equal(new[] { "Selecione", "Ana Souza" }, form.Customer.Take(2).Select(i => i.Text));
            Assert.Equal("Success", Web.Status(controller.Create(new ProductViewModel { Descricao = name, IdProductType = 1, IdCustomer = 1 })));
            var row = Assert.Single(Web.Rows<ProductViewModel>(controller.Index(new ProductFilterViewModel { Descricao = name })));
            Assert.Equal("Success", Web.Status(controller.Edit(new ProductViewModel { IdProduct = row.IdProduct, Descricao = name + "b", IdProductType = 1, IdCustomer = 1 })));
            var edit = (ProductViewModel)((ViewResult)controller.Edit(row.IdProduct)).Model;
            Assert.Equal(name + "b", edit.Descricao);
            // SelectedValue shows that the edit form preselects the saved product type, id 1, in
            // its drop-down.
            Assert.Equal("1", edit.ProductType.SelectedValue.ToString());
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdProduct)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new ProductFilterViewModel { Descricao = name })).ViewName);
        }

        [Fact]
        public void ComputerProduct()
        {
            var controller = Web.Controller<ComputerProductController>();
            // A link row needs an existing computer, so one is created straight through the
            // application interface. Its Create returns the new id, which is used in every later
            // filter and write.
            int computer = Web.Get<Application.Interfaces.IComputerApplication>().Create(new Domain.Entities.Computer { Description = Web.Unique() });

            var filter = (ComputerProductFilterViewModel)((ViewResult)controller.Index()).Model;
            Assert.Equal("Todos", filter.Computer.First().Text);
            Assert.Contains(filter.Product, i => i.Text == "Sistema de Gestão");
            Assert.Equal("Success", Web.Status(controller.Create(new ComputerProductViewModel { IdComputer = computer, IdProduct = 1 })));
            // IdProduct -1 must leave the product unrestricted: the link was saved with product 1
            // and Single still finds it, so only the computer id narrows the list.
            var row = Assert.Single(Web.Rows<ComputerProductViewModel>(controller.Index(new ComputerProductFilterViewModel { IdComputer = computer, IdProduct = -1 })));
            Assert.Equal("Sistema de Gestão", row.ProductDescricao);
            Assert.Equal("Success", Web.Status(controller.Edit(new ComputerProductViewModel { IdComputerXProduct = row.IdComputerXProduct, IdComputer = computer, IdProduct = 1 })));
            Assert.Equal(computer.ToString(), ((ComputerProductViewModel)((ViewResult)controller.Edit(row.IdComputerXProduct)).Model).Computer.SelectedValue.ToString());
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdComputerXProduct)));
            // Filtering by the computer alone is enough, because that computer was created by this
            // test and has no other links.
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new ComputerProductFilterViewModel { IdComputer = computer })).ViewName);
        }

        [Fact]
        public void CustomerProduct()
        {
            var controller = Web.Controller<CustomerProductController>();
            // The product is created with type 1 and customer 1, the same seeded ids the Product
            // test uses, and its new id scopes every filter below.
            int product = Web.Get<Application.Interfaces.IProductApplication>().Create(new Domain.Entities.Product { Descricao = Web.Unique(), IdProductType = 1, IdCustomer = 1 });

            Assert.Equal(new[] { "Todos", "Ana Souza" }, ((CustomerProductFilterViewModel)((ViewResult)controller.Index()).Model).Customer.Take(2).Select(i => i.Text));
            Assert.Equal("Success", Web.Status(controller.Create(new CustomerProductViewModel { IdCustomer = 1, IdProduct = product })));
            var row = Assert.Single(Web.Rows<CustomerProductViewModel>(controller.Index(new CustomerProductFilterViewModel { IdProduct = product })));
            Assert.Equal("Ana Souza", row.CustomerNome);
            // The edit moves the link from customer 1 to customer 2, and the IdCustomer read back
            // shows the change was stored.
            Assert.Equal("Success", Web.Status(controller.Edit(new CustomerProductViewModel { IdCustomerXProduct = row.IdCustomerXProduct, IdCustomer = 2, IdProduct = product })));
            Assert.Equal(2, ((CustomerProductViewModel)((ViewResult)controller.Edit(row.IdCustomerXProduct)).Model).IdCustomer);
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdCustomerXProduct)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new CustomerProductFilterViewModel { IdProduct = product })).ViewName);
        }

        [Fact]
        public void Form()
        {
            var controller = Web.Controller<FormController>();
            string name = Web.Unique();

            Assert.IsType<FormViewModel>(((ViewResult)controller.Create()).Model);
            Assert.Equal("Success", Web.Status(controller.Create(new FormViewModel { Name = name, Descricao = "Tela de teste" })));
            var row = Assert.Single(Web.Rows<FormViewModel>(controller.Index(new FormFilterViewModel { Name = name })));
            // Name is kept and only Descricao changes, so the row is found again by id and the
            // read-back shows which field the edit wrote.
            Assert.Equal("Success", Web.Status(controller.Edit(new FormViewModel { IdForm = row.IdForm, Name = name, Descricao = "Outra" })));
            Assert.Equal("Outra", ((FormViewModel)((ViewResult)controller.Edit(row.IdForm)).Model).Descricao);
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdForm)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new FormFilterViewModel { Name = name })).ViewName);
        }

        [Fact]
        public void Profile()
        {
            // The controller is built for the admin login and the Edit action, and Web.Filter is
            // applied for Edit before any call. After the edit, USER_MODIFIED is expected to be 1.
            var controller = Web.Controller<ProfileController>("admin", "Edit");
            Web.Filter(controller, "Edit");
            string name = Web.Unique();

            Assert.Equal("Success", Web.Status(controller.Create(new ProfileViewModel { Name = name })));
            var row = Assert.Single(Web.Rows<ProfileViewModel>(controller.Index(new ProfileFilterViewModel { Name = name })));
            Assert.Equal("Success", Web.Status(controller.Edit(new ProfileViewModel { IdProfile = row.IdProfile, Name = name + "b" })));
            var edit = (ProfileViewModel)((ViewResult)controller.Edit(row.IdProfile)).Model;
            Assert.Equal(name + "b", edit.Name);
            Assert.Equal(1, edit.USER_MODIFIED);
            Assert.Equal("Success", Web.Status(controller.Delete(row.IdProfile)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new ProfileFilterViewModel { Name = name })).ViewName);
        }

        [Fact]
        public void ProfileForm()
        {
            var controller = Web.Controller<ProfileFormController>();
            // A profile is created through the application layer, so the access rows below belong
            // to a profile that has no other rows.
            int profile = Web.Get<Application.Interfaces.IProfileApplication>().Create(new Domain.Entities.Profile { Name = Web.Unique() });

            Assert.Equal("Selecione", ((ProfileFormViewModel)((ViewResult)controller.Create()).Model).FORM.First().Text);
            Assert.Equal("Success", Web.Status(controller.Create(new ProfileFormViewModel { ID_PROFILE = profile, ID_FORM = 13, FlSearch = true })));
            // ID_FORM -1 leaves the form unrestricted, as IdProduct -1 does for computer links.
            // The row saved with form 13 is expected to report the form name Cargo.
            var row = Assert.Single(Web.Rows<ProfileFormViewModel>(controller.Index(new ProfileFormFilterViewModel { ID_PROFILE = profile, ID_FORM = -1 })));
            Assert.Equal("Cargo", row.FormName);
            // FlSearch is left out of the edit, so it is posted as false. The check below shows
            // the edit replaces every flag with the posted values instead of merging them, and
            // moves the row to form 12.
            Assert.Equal("Success", Web.Status(controller.Edit(new ProfileFormViewModel { ID_PROFILE_FORM = row.ID_PROFILE_FORM, ID_PROFILE = profile, ID_FORM = 12, FlDelete = true })));
            var edit = (ProfileFormViewModel)((ViewResult)controller.Edit(row.ID_PROFILE_FORM)).Model;
            Assert.True(edit.FlDelete && !edit.FlSearch && edit.ID_FORM == 12);
            Assert.Equal("12", edit.FORM.SelectedValue.ToString());
            Assert.Equal("Success", Web.Status(controller.Delete(row.ID_PROFILE_FORM)));
            Assert.Equal(NotFound, ((PartialViewResult)controller.Index(new ProfileFormFilterViewModel { ID_PROFILE = profile })).ViewName);
        }

        [Fact]
        public void AFailingWriteAnswersError()
        {
            var controller = Web.Controller<ProductController>();

            // Product type -1 matches no row, so the insert breaks a foreign key constraint.
            var result = controller.Create(new ProductViewModel { Descricao = Web.Unique(), IdProductType = -1, IdCustomer = 1 });

            // The failure does not escape the action: it answers with an Error status and puts the
            // database message in msg.
            Assert.Equal("Error", Web.Status(result));
            Assert.Contains("foreign key", (string)Web.Json(result, "msg"));
        }
    }
}
