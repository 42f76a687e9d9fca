/*
 * Tests the main form's calls to the vendor service: registration, getting a license, a request to
 * buy, an internet update check and what happens when the service is down, plus the private field
 * checks used by registration. Each test starts the stub vendor, clicks through the form, waits
 * with site.WaitIdle for the background call to finish, then reads the shown messages and
 * pse.config. To set up states such as already registered or already up to date, the tests change
 * the config with site.Edit and call site.Repick before the next click.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace pseutil.Tests
{
    public class VendorTests
    {
        /// <summary>
        /// Sets only the three registration boxes; the check boxes keep whatever the test set
        /// before.
        /// </summary>
        static void Fill(Site site, string name, string email, string address)
        {
            site.Ctl<TextBox>("tbOrg").Text = name;
            site.Ctl<TextBox>("tbEmail").Text = email;
            site.Ctl<TextBox>("tbAddress").Text = address;
        }

        [Fact]
        public void RegistrationChecksEachFieldThenStoresTheIds()
        {
            using (Site site = new Site())
            {
                site.StartVendor();
                site.Open();
                // Register stays disabled until the agreement box is checked.
                Assert.False(site.Ctl<Button>("RegBtn").Enabled);
                site.Ctl<CheckBox>("AgreeChk").Checked = true;
                Fill(site, "A", "info@acme.org", "1 Main Street");
                // Fields are checked in order name, e-mail, address, and each click reports only
                // the first one that fails; "A" is too short for a name.
                site.Click("RegBtn");
                Assert.Equal(new[] { "Incorrect customer name" }, Site.Messages());
                Fill(site, "Acme Ltd", "info@acme", "1 Main Street");
                site.Click("RegBtn");
                // An e-mail with no dot after the @ is refused.
                Assert.Equal(new[] { "Incorrect e-mail" }, Site.Messages());
                Fill(site, "Acme Ltd", "info@acme.org", "");
                site.Click("RegBtn");
                Assert.Equal(new[] { "Incorrect address" }, Site.Messages());
                // Failed checks never start a service call: the process state stays Idle and
                // user_id stays empty.
                Assert.Equal("Idle", site.Ctl<AppKit>("appkit").State.ProcessState.ToString());
                Assert.Contains("<user_id></user_id>", File.ReadAllText(site.Config));

                // With chkPerson checked, registration succeeds even though the address box is
                // still empty from the last attempt.
                site.Ctl<CheckBox>("chkPerson").Checked = true;
                site.Click("RegBtn");
                site.WaitIdle();
                Assert.Equal(new[] { "User registrated" }, Site.Messages());
                Assert.Contains("<user_id>1</user_id>", File.ReadAllText(site.Config));
                // Registration stores a user id and a password that is not empty.
                Assert.DoesNotContain("<passwd></passwd>", File.ReadAllText(site.Config));
                Assert.True(site.Ctl<Button>("LicenseBtn").Enabled);
                // After registering, License becomes available and Register is disabled.
                Assert.False(site.Ctl<Button>("RegBtn").Enabled);

                // The same e-mail for another site.
                site.Edit("<user_id>1</user_id>", "<user_id></user_id>");
                site.Repick();
                // Unchecking and rechecking the agreement enables Register again, which the
                // successful registration had disabled.
                site.Ctl<CheckBox>("AgreeChk").Checked = false;
                site.Ctl<CheckBox>("AgreeChk").Checked = true;
                // The e-mail differs only in letter case and is still refused as a duplicate.
                Fill(site, "Acme Ltd", "INFO@acme.org", "1 Main Street");
                site.Click("RegBtn");
                site.WaitIdle();
                Assert.Equal(new[] { "Registration failed due to there is an user with the same e-mail" }, Site.Messages());
            }
        }

        [Fact]
        public void GetLicenseIsRefusedAndNoLicenceIsStored()
        {
            using (Site site = new Site())
            {
                site.StartVendor();
                // User id 7 is not known to the vendor, so the license request is refused.
                site.Edit("<user_id></user_id>", "<user_id>7</user_id>");
                site.Open();
                site.Click("LicenseBtn");
                site.WaitIdle();
                Assert.Equal(new[] { "Authorization failed" }, Site.Messages());

                // The stub config is restored before registering, to undo the user id set above.
                File.Copy(Path.Combine(Site.Stubs, "site", "common", "pse.config"), site.Config, true);
                site.Register();
                site.Repick();
                site.Click("LicenseBtn");
                site.WaitIdle();
                Assert.Equal(new[] { "Access dynied" }, Site.Messages());
                // A refused license leaves the label at "-", stores an empty license and returns
                // the status to Ready.
                Assert.Equal("License to: -", site.Ctl<Label>("LicenseToLbl").Text);
                Assert.Contains("<license></license>", File.ReadAllText(site.Config));
                Assert.Equal("Ready", site.Ctl<ToolStripStatusLabel>("StateLbl").Text);
            }
        }

        [Fact]
        public void RequestToBuyNeedsAPaymentMethodAndReachesTheVendor()
        {
            using (Site site = new Site())
            {
                site.StartVendor();
                site.Register();
                site.Open();
                site.Click("BuyBtn");
                // With no payment method chosen, no request reaches the vendor.
                Assert.Equal(new[] { "Payment method is not chosen" }, Site.Messages());
                Assert.Empty(site.Vendor.Inquiries);
                site.Ctl<CheckBox>("chkPayCard").Checked = true;
                site.Click("BuyBtn");
                site.WaitIdle();
                // A request for user 1 paying by card reaches the vendor as payment 2.
                Assert.Equal(new[] { "user 1, payment 2" }, site.Vendor.Inquiries);
                Assert.Empty(Site.Messages());
                Assert.Equal("Ready", site.Ctl<ToolStripStatusLabel>("StateLbl").Text);
            }
        }

        [Fact]
        public void InternetCheckShowsTheNewVersionOrSaysItIsInstalled()
        {
            using (Site site = new Site())
            {
                site.StartVendor();
                site.Register();
                site.Open();
                // The internet source is chosen by default.
                Assert.True(site.Ctl<CheckBox>("InternetChk").Checked);
                site.Click("CheckUpdateBtn");
                site.WaitIdle();
                // The vendor offers 1.1 while the config says 1.0, so Update is enabled.
                Assert.Equal("1.1", site.Ctl<Label>("NewVersionLbl").Text);
                Assert.True(site.Ctl<Button>("UpdateBtn").Enabled);

                // With the installed version equal to the offered one, the check shows a message
                // and leaves Update disabled.
                site.Edit("<version>1.0</version>", "<version>1.1</version>");
                site.Repick();
                site.Click("CheckUpdateBtn");
                site.WaitIdle();
                Assert.Equal(new[] { "The version has been installed yet" }, Site.Messages());
                Assert.False(site.Ctl<Button>("UpdateBtn").Enabled);
            }
        }

        [Fact]
        public void AFailedServiceCallEndsInConnectionErrorAndALogEntry()
        {
            using (Site site = new Site())
            {
                site.StartVendor();
                // Stopping the vendor makes every call fail.
                site.Vendor.Stop();
                site.Open();
                site.Ctl<CheckBox>("AgreeChk").Checked = true;
                Fill(site, "Acme Ltd", "info@acme.org", "1 Main Street");
                site.Click("RegBtn");
                site.WaitIdle();
                Assert.Equal(new[] { "Connection error" }, Site.Messages());

                site.Edit("<user_id></user_id>", "<user_id>1</user_id>");
                site.Repick();
                // A payment method is chosen so that Buy reaches the service instead of stopping
                // at the payment check.
                site.Ctl<CheckBox>("chkPay").Checked = true;
                foreach (string button in new[] { "LicenseBtn", "BuyBtn", "CheckUpdateBtn" })
                {
                    site.Click(button);
                    site.WaitIdle();
                    Assert.Equal(new[] { "Connection error" }, Site.Messages());
                }
                string log = File.ReadAllText(Path.Combine(site.Run, "error.log"));
                // Each failed call writes its own code to the log.
                foreach (string code in new[] { " 1003 ", " 1005 ", " 1007 ", " 1010 " })
                    Assert.Contains(code, log);
            }
        }

        /// <summary>
        /// Invokes a private instance check on a fresh Main through reflection, passing the value
        /// as its only argument.
        /// </summary>
        static bool Check(string rule, string value)
        {
            return (bool)typeof(Main).GetMethod(rule, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Main(), new object[] { value });
        }

        [Fact]
        public void RegistrationRulesAtTheirEdges()
        {
            // Names: two characters are too few, 250 are allowed and 251 too many; quotes, hyphen,
            // digits and dot are allowed, angle brackets are not.
            Assert.False(Check("CheckOrgName", "Ac"));
            Assert.True(Check("CheckOrgName", "\"Acme-1\" Ltd."));
            Assert.True(Check("CheckOrgName", new string('a', 250)));
            Assert.False(Check("CheckOrgName", new string('a', 251)));
            Assert.False(Check("CheckOrgName", "Acme <Ltd>"));

            // E-mails: hyphens, dots and several domain levels pass, as does an address in
            // brackets; a one-letter or six-letter final part and a space fail.
            Assert.True(Check("CheckEmail", "a.b-c@mail.acme.info"));
            Assert.True(Check("CheckEmail", "a@[10.0.0.1]"));
            Assert.False(Check("CheckEmail", "a@acme.c"));
            Assert.False(Check("CheckEmail", "a@acme.museum"));
            Assert.False(Check("CheckEmail", "a b@acme.org"));

            // Addresses: five characters are too few, 250 are allowed and 251 too many; comma,
            // slash, hyphen and dot pass, a semicolon fails.
            Assert.False(Check("CheckAddress", "1 Mai"));
            Assert.True(Check("CheckAddress", "1 Main, Flat 2/3-4."));
            Assert.True(Check("CheckAddress", new string('a', 250)));
            Assert.False(Check("CheckAddress", new string('a', 251)));
            Assert.False(Check("CheckAddress", "1 Main; Flat 2"));
        }
    }
}
