/*
 * Sets up AutoMapper's static configuration, pairing each screen's filter view model with its
 * entity in one direction and each entity with its view model in both directions. Filter maps run
 * only from view model to entity, so search criteria become an entity that the application layer
 * passes on as a filter. The two-way maps serve both display and save. MvcApplication calls
 * RegisterMappings at start-up, before any request maps an object.
 */
using AutoMapper;
using CORE.BackOffice.UI.ViewModels.Cargo;
using CORE.BackOffice.UI.ViewModels.Computer;
using CORE.BackOffice.UI.ViewModels.ComputerProduct;
using CORE.BackOffice.UI.ViewModels.CustomerProduct;
using CORE.BackOffice.UI.ViewModels.Form;
using CORE.BackOffice.UI.ViewModels.Loja;
using CORE.BackOffice.UI.ViewModels.Page;
using CORE.BackOffice.UI.ViewModels.Product;
using CORE.BackOffice.UI.ViewModels.ProductType;
using CORE.BackOffice.UI.ViewModels.Profile;
using CORE.BackOffice.UI.ViewModels.ProfileForm;
using CORE.Domain.Entities;
using Profile = CORE.Domain.Entities.Profile;

namespace CORE.BackOffice.UI.App_Start
{
    /// <summary>
    /// Mapeamentos entre as entidades e os view models das telas (filtro → entidade, entidade ↔ view model).
    /// </summary>
    public static class AutoMapperConfig
    {
        public static void RegisterMappings()
        {
            // Every map is declared inside this single lambda, so a type pair not listed here has
            // no map in the static Mapper.
            Mapper.Initialize(cfg =>
            {
                // One-way only: a CargoFilterViewModel becomes a Cargo filter, and no map exists
                // back from Cargo to the filter model.
                cfg.CreateMap<CargoFilterViewModel, Cargo>();
                cfg.CreateMap<Cargo, CargoViewModel>().ReverseMap();
                cfg.CreateMap<LojaFilterViewModel, Loja>();
                cfg.CreateMap<Loja, LojaViewModel>().ReverseMap();
                cfg.CreateMap<ComputerFilterViewModel, Computer>();
                cfg.CreateMap<Computer, ComputerViewModel>().ReverseMap();
                cfg.CreateMap<ComputerProductFilterViewModel, ComputerXProduct>();
                cfg.CreateMap<ComputerXProduct, ComputerProductViewModel>().ReverseMap();
                cfg.CreateMap<CustomerProductFilterViewModel, CustomerXProduct>();
                cfg.CreateMap<CustomerXProduct, CustomerProductViewModel>().ReverseMap();
                cfg.CreateMap<FormFilterViewModel, Form>();
                cfg.CreateMap<Form, FormViewModel>().ReverseMap();
                cfg.CreateMap<ProfileFilterViewModel, Profile>();
                // The entity names this member UserModified and ProfileViewModel names it
                // USER_MODIFIED, so it is mapped explicitly in each direction rather than left to
                // name matching.
                cfg.CreateMap<Profile, ProfileViewModel>().ForMember(d => d.USER_MODIFIED, o => o.MapFrom(s => s.UserModified))
                    .ReverseMap().ForMember(d => d.UserModified, o => o.MapFrom(s => s.USER_MODIFIED));
                cfg.CreateMap<PageFilterViewModel, PAGE>();
                cfg.CreateMap<PAGE, PageViewModel>().ReverseMap();
                cfg.CreateMap<ProductFilterViewModel, Product>();
                cfg.CreateMap<Product, ProductViewModel>().ReverseMap();
                cfg.CreateMap<ProductTypeFilterViewModel, ProductType>();
                cfg.CreateMap<ProductType, ProductTypeViewModel>().ReverseMap();
                // The Form navigation is ignored in every ProfileXForm map, so mapping never sets
                // the Form object (or FORM on the view model) in either direction.
                cfg.CreateMap<ProfileFormFilterViewModel, ProfileXForm>().ForMember(d => d.Form, o => o.Ignore());
                cfg.CreateMap<ProfileXForm, ProfileFormViewModel>().ForMember(d => d.FORM, o => o.Ignore())
                    .ReverseMap().ForMember(d => d.Form, o => o.Ignore());
            });
        }
    }
}
