/*
 * Members are numbered from 1 upward, so Profile is 2 and Cargo is 13. Inserting a member shifts
 * every later value.
 */
namespace CORE.BackOffice.UI.Enum
{
    public enum FormEnum
    {
        User = 1,
        Profile,
        Form,
        ProfileForm,
        Funcionario,
        Product,
        ProductType,
        Configuration,
        ComputerProduct,
        Computer,
        CustomerProduct,
        Loja,
        Cargo
    }
}
