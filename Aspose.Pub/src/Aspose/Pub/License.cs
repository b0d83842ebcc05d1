using Aspose.Pub.Exceptions;
using System.IO;
using System.Reflection;

namespace Aspose.Pub
{
	/// <summary>
	/// Class gives access to licensing functionality. Validates, loads and sets license.
	/// </summary>
	[fa("This was manually ported some time ago. Keep as is for now.")]
	public class License
	{
		/// <summary>
		/// Constructor of the License class
		/// </summary>
		public License()
		{
			// Initialization runs on every construction, before any SetLicense call.
			InitializeLicense();
		}

		/// <summary>
		/// Use this method to set a license.
		/// </summary>
		/// <param name="licenseName">The license name should point to embedded license resource or local file storage path.
		/// </param>
		public void SetLicense(string licenseName)
		{
			// GetCallingAssembly is evaluated here, so it names the assembly that called
			// SetLicense. That assembly is passed along with the name to find an embedded license
			// resource.
			LicenseLoader.GetSharedContext().yy(LicenseLoader.GetKeyStream(), "/1iK>-n3Oo",
				new object[]
				{
					this,
					licenseName
				}, null, null,
				new object[]
				{
					Assembly.GetCallingAssembly()
				});
		}

		/// <summary>
		/// Use this method to set a license.
		/// </summary>
		/// <param name="stream">Input stream which could be used to read license data.
		/// </param>
		public void SetLicense(Stream stream)
		{
			// The stream is passed as given. This method does not open it, rewind it or dispose of
			// it.
			LicenseLoader.GetSharedContext().wb(LicenseLoader.GetKeyStream(), "/1iJc-n3^t",
				new object[]
				{
					this,
					stream
				});
		}

		private void InitializeLicense()
		{
			LicenseLoader.GetSharedContext().wb(LicenseLoader.GetKeyStream(), "/1iJr-n3Oo", new object[] { this });
		}
	}
}
