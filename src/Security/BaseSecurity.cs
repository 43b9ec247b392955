namespace Core.Security
{
    public static class BaseSecurity
    {
        /// <summary>
        /// Endereço físico da máquina licenciada.
        /// </summary>
        public static readonly string MacAddress = "0050569A3C1F";
    }
}
