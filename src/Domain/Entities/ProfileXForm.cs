/*
 * Grants one profile access to one form, with separate flags for search, create, update and
 * delete.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace CORE.Domain.Entities
{
    public class ProfileXForm
    {
        public int ID_PROFILE_FORM { get; set; }
        public int ID_PROFILE { get; set; }
        public int ID_FORM { get; set; }
        public bool FlSearch { get; set; }
        public bool FlCreate { get; set; }
        public bool FlUpdate { get; set; }
        public bool FlDelete { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
        /// <summary>
        /// Display-only; filled from the profilename alias in ProfileXFormRepository's select.
        /// </summary>
        [NotMapped]
        public string ProfileName { get; set; }
        /// <summary>
        /// Filled by Dapper multi-mapping from the form columns of the join; the AutoMapper maps
        /// ignore it.
        /// </summary>
        public Form Form { get; set; }
    }
}
