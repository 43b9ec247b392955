/*
 * One rights row: which actions a profile may use on a form, with the two names for display and
 * SelectLists that offer the profiles and forms. The filter picks by either id.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.ViewModels.ProfileForm
{
    public class ProfileFormViewModel
    {
        public int ID_PROFILE_FORM { get; set; }
        public int ID_PROFILE { get; set; }
        public int ID_FORM { get; set; }
        [Editable(false)]
        public string ProfileName { get; set; }
        [Editable(false)]
        public string FormName { get; set; }
        /// <summary>
        /// AccessTests show that FlSearch alone lets Index and Export through but sends Create and
        /// Delete to AccessDenied.
        /// </summary>
        public bool FlSearch { get; set; }
        public bool FlCreate { get; set; }
        public bool FlUpdate { get; set; }
        public bool FlDelete { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
        public SelectList PROFILE { get; set; }
        public SelectList FORM { get; set; }
    }

    public class ProfileFormFilterViewModel
    {
        public int ID_PROFILE { get; set; }
        public int ID_FORM { get; set; }
        public SelectList PROFILE { get; set; }
        public SelectList FORM { get; set; }
    }
}
