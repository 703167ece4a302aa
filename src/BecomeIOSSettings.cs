/*
 * Provides the iOS settings asset as a lazily created singleton, adding URLSchemes to the shared
 * ad fields; BecomeSettings returns it on iOS builds.
 */
using UnityEngine;

public class BecomeIOSSettings : BecomeDataSettings
{
    public string URLSchemes;

    public const string SettingsAssetName = "BecomeIOSSettings";
    public const string SettingsAssetExtension = ".asset";

    private static BecomeIOSSettings instance;

    static BecomeIOSSettings()
    {

    }

    /// <summary>
    ///   <para>Settings singleton object.</para>
    /// </summary>
    public static BecomeIOSSettings Instance
    {
        get
        {
            if (BecomeIOSSettings.instance == null)
            {
                // Loaded once from Resources by name and cached; if missing, an in-memory instance
                // with the default field values is created instead.
                BecomeIOSSettings.instance = Resources.Load(BecomeIOSSettings.SettingsAssetName) as BecomeIOSSettings;

                if (BecomeIOSSettings.instance == null)
                {
                    BecomeIOSSettings.instance = ScriptableObject.CreateInstance<BecomeIOSSettings>();
                }
            }

            return BecomeIOSSettings.instance;
        }
    }
}
