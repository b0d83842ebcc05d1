/*
 * Wraps a replaceable SettingsStore and forwards profile, display name and description reads and
 * writes to it. Each accessor acts on whatever store SetSettings last installed.
 */
using Aspose.Pub;

	internal sealed class ConfigWrapper
	{
		private SettingsStore settings;

		/// <summary>
		/// Both constructors go through SetSettings, so a store is in place before any accessor
		/// runs.
		/// </summary>
		public ConfigWrapper()
		{
			SetSettings(new SettingsStore());
		}

		public ConfigWrapper(Profile typeOfBusiness, string displayName, string description)
		{
			SetSettings(new SettingsStore(typeOfBusiness, displayName, description));
		}

		public Profile GetProfile()
		{
			return GetSettings().GetProfile();
		}

		public void SetProfile(Profile profile)
		{
			GetSettings().SetProfile(profile);
		}

		public string GetDisplayName()
		{
			return GetSettings().GetDisplayName();
		}

		public void SetDisplayName(string value)
		{
			GetSettings().SetDisplayName(value);
		}

		public string GetDescription()
		{
			return GetSettings().GetDescription();
		}

		public void SetDescription(string value)
		{
			GetSettings().SetDescription(value);
		}

		public SettingsStore GetSettings()
		{
			return settings;
		}

		public void SetSettings(SettingsStore value)
		{
			settings = value;
		}

		/// <summary>
		/// The adapter gets the current store itself, so a later SetSettings does not retarget
		/// views already created.
		/// </summary>
		public SettingsView CreateView()
		{
			return new SettingsView(new SettingsAdapter(GetSettings()));
		}
	}
