/*
 * Checks the flight info dialog with no server involved. A bad airline is refused with a message,
 * and a good entry reaches the main window's fields and label. The Remember box keeps the airline
 * for the next opening.
 */
using System.Windows.Forms;
using BelnoVia;
using BelnoVia.Properties;
using Xunit;

namespace tests
{
    public class FlightInfoTests
    {
        [Fact]
        public void FlightInfoReachesTheMainWindowAndRememberKeepsTheAirline()
        {
            // Clears the saved airline so the first dialog starts empty and the last assertion
            // shows only what Remember stored.
            Settings.Default.Airline = "";
            using (FormBelnoVia main = new FormBelnoVia())
            {
                main.Show();
                string message = null;
                Dialogs.WhileOpen<FormAddFlightInfo>(() => Dialogs.Click(main, "btnFlightInfo"), dialog =>
                {
                    // AB with LH400 is refused, so the message is read while the dialog is still
                    // open and it is closed by hand.
                    Dialogs.Type(dialog, "txtAirline", "AB");
                    Dialogs.Type(dialog, "txtFlightNumber", "LH400");
                    Dialogs.Click(dialog, "btnSubmit");
                    message = dialog.Controls["lblResult"].Text;
                    dialog.Close();
                });
                Assert.Equal("Your Airline Name or Flight Number is not valid.", message);
                Assert.Equal("", main.airlineText);

                Dialogs.WhileOpen<FormAddFlightInfo>(() => Dialogs.Click(main, "btnFlightInfo"), dialog =>
                {
                    Dialogs.Type(dialog, "txtAirline", "Lufthansa");
                    Dialogs.Type(dialog, "txtFlightNumber", "LH400");
                    ((CheckBox)dialog.Controls["chkRemember"]).Checked = true;
                    Dialogs.Click(dialog, "btnSubmit");
                });
                Assert.Equal("Lufthansa", main.airlineText);
                Assert.Equal("LH400", main.flightNumberText);
                Assert.Equal("Flight: Lufthansa LH400", main.Controls["lblFlightInfo"].Text);

                string airline = null;
                // The third opening submits nothing and only reads the airline already filled in.
                Dialogs.WhileOpen<FormAddFlightInfo>(() => Dialogs.Click(main, "btnFlightInfo"), dialog =>
                {
                    airline = dialog.Controls["txtAirline"].Text;
                    dialog.Close();
                });
                Assert.Equal("Lufthansa", airline);
            }
        }
    }
}
