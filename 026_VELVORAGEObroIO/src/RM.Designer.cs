internal class RM : VELVORA.TranslateResourceManager
{
    private static global::System.Resources.ResourceManager resourceMan;

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                resourceMan = createResourceManager();
            }
            return resourceMan;
        }
    }

    public static string T(string text, int id)
    {
        return T(text, id, ResourceManager);
    }
}
