/*
 * Builds the feedback form on a view model and controller over a faked user repository, changes
 * the rating and the interval, clicks the button, and then checks the arguments of the
 * repository's last SetFeedback call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Windows.Forms;
using Xunit;

namespace VELVORA.Tests.GEObuero.Windows
{
    /// <summary>
    /// The feedback prompt (the view "Feedback" of the main window).
    /// </summary>
    public class FeedbackTests
    {
        [Fact]
        public void TheFeedbackFormSendsTheRatingAndStoresTheChosenInterval()
        {
            // GetFeedback answers with no date and an interval of 90, which the combo box must
            // show as its selected value.
            var benutzer = Fake<IBenutzerRepository>.Of(out var fake, ("GetFeedback", ((DateTime?)null, (int?)90)));
            var viewModel = new FeedbackViewModel(new FeedbackController(benutzer, Fake<IGEObüroParameter>.Of(("UserID", 5))));
            using var form = new FeedbackForm(viewModel);
            form.Show();

            var ok = (Button)form.Controls.Find("buttonOk", false).Single();
            var intervall = form.Controls.OfType<ComboBox>().Single();
            Assert.Equal("Ok", ok.Text);
            Assert.Equal(90, intervall.SelectedValue);

            // Once a rating is set and the interval is changed, the button must read "Senden"
            // instead of "Ok".
            form.Controls.OfType<NumericUpDown>().First().Value = 4;
            intervall.SelectedValue = 0;
            Assert.Equal("Senden", ok.Text);
            ok.PerformClick();

            // The user 5 is asked no more, counted from today.
            var gespeichert = fake.Arguments[fake.Calls.LastIndexOf("SetFeedback")];
            Assert.Equal(new object[] { 5, 0, DateTime.Today }, gespeichert);
        }
    }
}
