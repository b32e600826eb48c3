/*
 * Validates a license file in the add-in's common application data folder against a public key and
 * shows the result in the license manager dialog. It returns whether that dialog reports the
 * license as valid. Trial licenses also pass the whole days left before expiry; any exception is
 * shown in a message box and counts as no valid license.
 */
using System;
using System.Windows.Forms;


using Rhino.Licensing;
using System.Threading;

namespace TELSAFEN
{
    /// <summary>
    /// Class to manage all license and demo functionalities
    /// </summary>
    /// 
    internal class LicenseManager
    {
        internal LicenseManager()
        {
        }

        internal bool CheckLicense()
        {
            try
            {               
                
                String subscriptionKey = TELSAFENGlobal.GetPublicKey();
                String filepath = TELSAFENGlobal.GetAddinCommonAppDataDir() + @"\license.xml";

                LicenseValidator licenseValidator = new LicenseValidator(subscriptionKey, filepath);
                LicenseStatus licenseStatus = licenseValidator.CheckValidLicense();

                // Only Trial licenses get a day count; other types pass 0 as timeLeft.
                bool isTimeBoundLicense = false;
                int timeLeft = 0;
                if (licenseValidator.LicenseType == LicenseType.Trial)
                    isTimeBoundLicense = true;

                // Days takes whole days: an expiry 10.5 days away gives 10, and a past expiry
                // gives zero or a negative number.
                if (isTimeBoundLicense)
                    timeLeft = (licenseValidator.ExpirationDate - DateTime.UtcNow).Days;
        
                LicenseManagerCmdDlg.ShowLicenseManager(licenseStatus,licenseValidator.LicenseType,timeLeft);

                // The result comes from the dialog's state, not directly from licenseStatus.
                bool isLicenseInvalidOrExpired =  LicenseManagerCmdDlg.IsInvalidOrExpired();
                // This blocks the calling thread for one second before returning.
                System.Threading.Thread.Sleep(1000);// To let the dialog close first

                if (isLicenseInvalidOrExpired)                
                    return false;                
                else 
                    return true;
                
            }
            catch (Exception ex)
            {
                // handle invalid license file here
                MessageBox.Show(ex.ToString());
                // Any exception, from validation or from the dialog, ends the check with false
                // after the message box.
                return false;
            }
        }     

        

    }
}
