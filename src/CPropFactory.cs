using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of the instances of one prefab. Pushed instances are parked inactive and handed out
/// again by Pop before any new copy is made.
/// </summary>
public class CPropFactory {

    /// <summary>
    /// Resources path the prefab was loaded from
    /// </summary>
    protected string m_strClonePath;

    /// <summary>
    /// Prefab that new instances are copied from; null when the path loaded nothing
    /// </summary>
    protected GameObject m_oPrefab;

    /// <summary>
    /// Parked instances
    /// </summary>
    protected List<GameObject> m_listPool = new List<GameObject>();

    public CPropFactory(string path) {
        m_strClonePath = path;
        m_oPrefab = Resources.Load(path) as GameObject;
    }

    public CPropFactory(GameObject prefab) {
        m_oPrefab = prefab;
    }

    /// <summary>
    /// Takes a parked instance, or copies the prefab when none is parked.
    /// </summary>
    /// <returns>The active instance, or null without a prefab</returns>
    public GameObject Pop() {
        GameObject obj;
        if (m_listPool.Count > 0) {
            obj = m_listPool[m_listPool.Count - 1];
            m_listPool.RemoveAt(m_listPool.Count - 1);
        } else {
            if (m_oPrefab == null) {
                return null;
            }
            obj = (GameObject)Object.Instantiate(m_oPrefab);
        }
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Parks the instance, inactive, for the next Pop.
    /// </summary>
    public void Push(GameObject part) {
        part.SetActive(false);
        m_listPool.Add(part);
    }

    /// <summary>
    /// Destroys the parked instances.
    /// </summary>
    public void Clear() {
        foreach (GameObject obj in m_listPool) {
            Object.Destroy(obj);
        }
        m_listPool.Clear();
    }
}
