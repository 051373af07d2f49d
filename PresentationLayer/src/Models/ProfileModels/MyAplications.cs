/*
 * Holds two application sequences for a single view, one labelled future and one past.
 */
using DataLayer.Models;
using System.Collections.Generic;

namespace PresentationLayer.Models.ProfileModels
{
    public class MyAplications
    {
        public IEnumerable<Application> FutureApplications { get; set; }
        public IEnumerable<Application> PastApplications { get; set; }
    }
}
