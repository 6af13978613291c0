using LuaFramework;

/// <summary>
/// Base of the managers that AppFacade keeps on the "GameManager" object. Beside what every Base
/// offers, a manager reaches the resource manager that loads the asset bundles.
/// </summary>
public class Manager : Base
{
    private ResourceManager m_ResMgr;

    protected ResourceManager ResManager
    {
        get
        {
            if (m_ResMgr == null)
                m_ResMgr = facade.GetManager<ResourceManager>("ResourceManager");
            return m_ResMgr;
        }
    }
}
