/*
 * Forwards to FormsAuthentication.SetAuthCookie, which issues the forms-authentication ticket
 * cookie for the user.
 */
using System.Web.Security;

namespace Core.Security
{
    public class FormsAuth
    {
        public void SetAuthCookie(string userName, bool createPersistentCookie)
        {
            FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
        }
    }
}
