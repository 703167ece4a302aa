/*
 * Provides the Android settings asset as a lazily created singleton, which BecomeSettings returns
 * on Android and on any platform other than iOS.
 */
using UnityEngine;
public class BecomeAOSSettings : BecomeDataSettings
{
    public const string SettingsAssetName = "BecomeAOSSettings";
    public const string SettingsAssetExtension = ".asset";

    private static BecomeAOSSettings instance;

    static BecomeAOSSettings()
    {

    }

    /// <summary>
    ///   <para>Settings singleton object.</para>
    /// </summary>
    public static BecomeAOSSettings Instance
    {
        get
        {
            // The first access loads the asset named by SettingsAssetName from a Resources folder,
            // and later accesses return the cached object.
            if (BecomeAOSSettings.instance == null)
            {
                BecomeAOSSettings.instance = Resources.Load(BecomeAOSSettings.SettingsAssetName) as BecomeAOSSettings;
                if ( BecomeAOSSettings.instance != null ){
                    Debug.Log("BecomeAOSSettings Resources Loaded!!");
                }

                // With no such asset, an in-memory instance holding the BecomeDataSettings field
                // defaults is used, so Instance does not return null.
                if (BecomeAOSSettings.instance == null)
                {
                    BecomeAOSSettings.instance = ScriptableObject.CreateInstance<BecomeAOSSettings>();
                }
            }

            return BecomeAOSSettings.instance;
        }
    }
}
