namespace CORE.CrossCutting
{
    /// <summary>
    /// Mensagens de retorno das telas de cadastro.
    /// </summary>
    public static class Messages
    {
        public const string CreateSuccess = "Registro incluído com sucesso!";
        public const string EditSuccess = "Registro alterado com sucesso!";
        public const string DeleteSuccess = "Registro excluído com sucesso!";
    }
}
