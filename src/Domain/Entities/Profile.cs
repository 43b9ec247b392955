/*
 * Access profile. UserRepository.SignIn fills the ProfileXForm list with the profile's access
 * rows, and AutoMapperConfig refers to this type through an alias.
 */
using System;
using System.Collections.Generic;

namespace CORE.Domain.Entities
{
    public class Profile
    {
        public int IdProfile { get; set; }
        public string Name { get; set; }
        public int CreateUser { get; set; }
        public int UserModified { get; set; }
        public List<ProfileXForm> ProfileXForm { get; set; }
    }
}
