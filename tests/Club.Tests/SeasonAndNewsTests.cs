using BusinessLayer.Interfaces;
using DataLayer.Models;
using System;
using System.Linq;
using Xunit;

namespace Club.Tests
{
    public class SeasonAndNewsTests
    {
        [Fact]
        public void SeasonsAreCreatedEditedAndDeletedWithoutOverlapping()
        {
            using var club = new ClubServices();
            var seasons = club.Get<IManagment<Season>>();
            Season spring = club.OpenSeason(new DateTime(2030, 4, 1), new DateTime(2030, 6, 30));

            // This season shares only 30 June with spring, and that one day counts as an overlap.
            Assert.Equal("Sezónu nelze vytvořit, protože se překrývá s jinou sezónou", seasons.Create(new Season { Start = new DateTime(2030, 6, 30), End = new DateTime(2030, 9, 30) }));
            Season summer = club.OpenSeason(new DateTime(2030, 7, 1), new DateTime(2030, 9, 30));

            spring.End = new DateTime(2030, 7, 15);
            // Spring stretched to 15 July would run into summer.
            Assert.Equal("Sezónu nelze upravit, protože se překrývá s jinou sezónou", seasons.Edit(spring));
            spring.End = new DateTime(2030, 6, 15);
            Assert.Equal("Ok", seasons.Edit(spring));
            Assert.Equal(new DateTime(2030, 6, 15), seasons.GetByID(spring.ID.ToString()).End);

            seasons.Delete(summer.ID.ToString());
            Assert.Equal(new[] { spring.ID }, seasons.GetAll().Select(s => s.ID));
        }

        [Fact]
        public void NewsAreCreatedEditedAndDeletedWithoutDuplicates()
        {
            using var club = new ClubServices();
            var news = club.Get<IManagment<News>>();
            var first = new News { Title = "Otevíráme", Text = "Kurty jsou otevřené.", Author = "Admin Admin", DateOfPublish = DateTime.Now };
            Assert.Equal("Ok", news.Create(first));
            // Same title and text is a duplicate even under another author.
            Assert.NotEqual("Ok", news.Create(new News { Title = "Otevíráme", Text = "Kurty jsou otevřené.", Author = "Jan Novák", DateOfPublish = DateTime.Now }));
            var second = new News { Title = "Turnaj", Text = "V sobotu hrajeme.", Author = "Admin Admin", DateOfPublish = DateTime.Now };
            news.Create(second);

            second.Title = "Otevíráme";
            second.Text = "Kurty jsou otevřené.";
            // Editing one news item into another's title and text is refused. Changing the text
            // alone then suffices.
            Assert.NotEqual("Ok", news.Edit(second));
            second.Text = "Kurty jsou otevřené od 8:00.";
            Assert.Equal("Ok", news.Edit(second));

            news.Delete(first.ID.ToString());
            Assert.Equal(new[] { "Kurty jsou otevřené od 8:00." }, news.GetAll().Select(n => n.Text));
        }
    }
}
