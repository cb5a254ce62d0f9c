/*
 * Draws three full-width buttons on every GUI pass and passes each click to the shared
 * AdMobManager instance to hide, show or refresh the ad.
 */
using UnityEngine;

[System.Serializable]
public class Sample : MonoBehaviour {
    public virtual void OnGUI() {
        // The post-increment stacks the buttons 100 pixels apart, at y values 0, 100 and 200.
        int i = 0;
        if (GUI.Button(new Rect(0, i++ * 100, Screen.width, 100), "Hide Ad 200"))
            AdMobManager.instance.hide();

        if (GUI.Button(new Rect(0, i++ * 100, Screen.width, 100), "Show Ad"))
            AdMobManager.instance.show();

        if (GUI.Button(new Rect(0, i++ * 100, Screen.width, 100), "Refresh Ad"))
            AdMobManager.instance.refresh();
    }

    public virtual void Main() {
    }
}
