/*
 * Drives the departure and arrival dialog opened from the main window and checks what it sends to
 * the flight tracking server and what it hands back. Each test points the FlightTrackingServer
 * setting at a fresh LocalServer and scripts the validation reply. It then fills the modal dialog
 * through Dialogs while it is shown, and asserts only after it has closed.
 */
using BelnoVia;
using BelnoVia.Properties;
using Xunit;

namespace tests
{
    public class DepArrTests
    {
        private const string Validation = "/fetchairportsvalidation.php";

        [Fact]
        public void ValidAirportsReachTheMainWindow()
        {
            using (LocalServer server = new LocalServer())
            using (FormBelnoVia main = new FormBelnoVia())
            {
                // Settings.Default is shared by all tests, so each test sets the server URL itself
                // before opening the dialog.
                Settings.Default["FlightTrackingServer"] = server.Url;
                server.Answer(Validation, "Valid");
                main.Show();
                Dialogs.WhileOpen<FormDepArr>(() => Dialogs.Click(main, "btnDepArr"), dialog =>
                {
                    Dialogs.Type(dialog, "txtDeparture", "EGLL");
                    Dialogs.Type(dialog, "txtArrival", "KJFK");
                    Dialogs.Click(dialog, "btnSubmit");
                });
                // The body is the form-encoded pair of both codes; act never closes the dialog
                // here, so this test passes only if a Valid reply closes it.
                Assert.Equal(new[] { "POST " + Validation + " depICAO=EGLL&arrICAO=KJFK" }, server.Requests);
                Assert.Equal("EGLL", main.depText);
                Assert.Equal("KJFK", main.arrText);
                Assert.Equal("Route: EGLL - KJFK", main.Controls["lblDepArr"].Text);
            }
        }

        [Fact]
        public void RejectedAirportsShowWhyAndWriteNothing()
        {
            using (LocalServer server = new LocalServer())
            using (FormBelnoVia main = new FormBelnoVia())
            {
                Settings.Default["FlightTrackingServer"] = server.Url;
                server.Answer(Validation, "depNotValid");
                main.Show();
                string notValid = null;
                string tooShort = null;
                Dialogs.WhileOpen<FormDepArr>(() => Dialogs.Click(main, "btnDepArr"), dialog =>
                {
                    Dialogs.Type(dialog, "txtDeparture", "XXXX");
                    Dialogs.Type(dialog, "txtArrival", "KJFK");
                    Dialogs.Click(dialog, "btnSubmit");
                    notValid = dialog.Controls["lblResult"].Text;
                    // A three-letter code is refused before any request, so Requests keeps only
                    // the single POST made for XXXX.
                    Dialogs.Type(dialog, "txtDeparture", "EGL");
                    Dialogs.Click(dialog, "btnSubmit");
                    tooShort = dialog.Controls["lblResult"].Text;
                    dialog.Close();
                });
                Assert.Equal("XXXX is not valid", notValid);
                Assert.Equal("Enter airports correctly.", tooShort);
                Assert.Single(server.Requests);
                // A rejected dialog closed by hand must leave both texts on the main window empty.
                Assert.Equal("", main.depText);
                Assert.Equal("", main.arrText);
            }
        }
    }
}
