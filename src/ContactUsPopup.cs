/*
 * Creates the contact-us popup prefab under the main UI root, names it and returns its game object
 * with no further setup.
 */
using Beebyte.Obfuscator;
using UnityEngine;

[Skip]
public class ContactUsPopup : BaseUI
{
    public static GameObject ShowContactUsPopup()
    {
        var obj = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/ContactUsPopup"));
        var script = obj.GetComponent<ContactUsPopup>();
        script.name = "ContactUsPopup";
        return script.gameObject;
    }
}
