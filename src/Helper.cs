using UnityEngine;

/// <summary>
/// Plain, stateless class of GameObject utilities; not a component.
/// </summary>
public class Helper {

    /// <summary>
    /// Enable all gameobjects that are given via input parameters
    /// </summary>
    /// <param name="allGOs">All GameObject that are to be manipulated</param>
    /// <param name="name">Tag of the GameObject that is to be enabled</param>
    public void EnableOneGameObject(GameObject[] allGOs, string name)
    {
        // Matches on tag, not name; every element must be non-null or the loop throws.
        for (int i = 0; i < allGOs.Length; i++)
        {
            if (allGOs[i].tag == name)
            {
                EnableDisable(allGOs[i], true);
            }
            else
            {
                EnableDisable(allGOs[i], false);
            }
        }
    }

    /// <summary>
    /// Generic GameObject enable/disable method.
    /// </summary>
    /// <param name="gO">GameObject that is to be enabled/disabled</param>
    /// <param name="value">Value whether to enable or disable</param>
    public void EnableDisable(GameObject gO, bool value)
    {
        
        // SetActive is called only when the state really changes, so calls that change nothing
        // have no effect.
        switch (value)
        {
            case false:
                if (gO.activeSelf)

                { gO.SetActive(value); }
                break;
            case true:
                if (!gO.activeSelf)

                { gO.SetActive(value); }
                break;


        }
    }

    /// <summary>
    /// Disable GameObject that is given via input parameter
    /// </summary>
    /// <param name="allGOs">GameObject to be manipulated</param>
    /// <param name="name">Tag of the GameObject</param>
    public void DisableOneGameObject(GameObject[] allGOs, string name)
    {
        // Disables every element whose tag matches, not just the first.
        for (int i = 0; i < allGOs.Length; i++)
        {
            if (allGOs[i].tag == name)
            {
                EnableDisable(allGOs[i], false);
            }
        }
    }

    /// <summary>
    /// Return GameObject that is child to some other GameObject
    /// Used for finding Target child GameObject on player car
    /// </summary>
    /// <param name="Parent">GameObject that is "mother" for child</param>
    /// <param name="childName">Name of the child</param>
    /// <returns></returns>
    public GameObject ReturnWantedChild(GameObject Parent, string childName)
    {
        // Looks only at direct children, not deeper descendants, and returns the first match by
        // name or tag, or null.
        GameObject searchedChild = null;      // Go to look for. RETURN VALUE!
        int childCount = Parent.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform childTransform = Parent.transform.GetChild(i);

            if (childTransform.gameObject.name == childName || childTransform.gameObject.tag == childName)                   // Find our wanted child
            {

                searchedChild = childTransform.gameObject;                    // Set wanted child go
                return searchedChild;



            }
        }
        return searchedChild;
    }
}
