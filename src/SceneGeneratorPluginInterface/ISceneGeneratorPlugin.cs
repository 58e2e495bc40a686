namespace SceneGeneratorPluginInterface
{
    /// <summary>
    /// Contract of a scene generator plug-in: a type in a DLL named in PluginConfig.xml that the
    /// PluginManager creates, initializes, hands the user settings and runs on a road network file.
    /// </summary>
    public interface ISceneGeneratorPlugin
    {
        void Initialize();

        // Returning false stops the plug-ins with higher indices.
        bool Create(string roadNetworkXML);

        // Returning false stops passing this key to the plug-ins with higher indices.
        bool SetValue(string key, string value);
    }
}
