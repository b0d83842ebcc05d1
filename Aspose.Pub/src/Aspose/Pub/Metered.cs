using System;
using System.IO;

namespace Aspose.Pub
{
    /// <summary>
    /// Provides methods to set Metered license.
    /// Note: it is a part of private API and not recommended to be used 
    /// in client code. To allow it you must be a partner and sign an agreement.
    /// Please, contact the vendor for details.
    /// </summary>
    public class Metered
    {
        /// <summary>
        /// Sets Metered License.
        /// </summary>
        /// <param name="publicKey">Public key in form of string</param>
        /// <param name="privateKey">Private key in form of string</param>
        public void SetMeteredKey(string publicKey, string privateKey)
        {
            // The instance itself goes first in the argument array, ahead of both keys.
            object[] objArray = new object[] {this, publicKey, privateKey};
            // The work is delegated through the shared metering client; the member string is
            // passed through as it stands.
            MeteringClient client = LicenseLoader.GetSharedContext();
            Stream stream = LicenseLoader.GetKeyStream();
            String member = "/1iKp-n/%E";
            object[] param_list = objArray;
            client.Invoke(stream, member, param_list);
        }

        private void SetLicense(string publicKey, string privateKey)
        {
            object[] param_list = new object[] {this, publicKey, privateKey};
            MeteringClient client = LicenseLoader.GetSharedContext();
            Stream stream = LicenseLoader.GetKeyStream();
            String member = "/1iK$-n/1I";
            object[] args = param_list;
            client.Invoke(stream, member, args);
        }

        /// <summary>
        /// Retrieves consumed quantity in MBs
        /// </summary>
        public static decimal GetConsumptionQuantity()
        {
            Stream stream = LicenseLoader.GetKeyStream();
            String member = "/1iJB-n-\\t";
            return (decimal)LicenseLoader.GetSharedContext().InvokeWithResult(stream, member, null);
        }

        /// <summary>
        /// Retrieves remained quantity in Credits
        /// </summary>
        public static decimal GetConsumptionCredit()
        {
            Stream stream = LicenseLoader.GetKeyStream();
            String member = "/1iKR-n,9L";
            return (decimal)LicenseLoader.GetSharedContext().InvokeWithResult(stream, member, null);
        }
    }
}
