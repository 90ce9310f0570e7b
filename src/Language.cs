/*
 * Localizes one UI Text by the operating system's language: every frame it copies the LG entry
 * that belongs to Application.systemLanguage into the Text on the same object. Twenty-nine
 * languages have fixed slots from 0 to 28, filled per label in the inspector. Any other language
 * leaves the text as authored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour
{
    public string[] LG;

    void Update()
    {
        // The system language has one value, so at most one branch matches. Because this runs
        // every frame, text that other code sets on this Text is replaced on the next frame.
        if (Application.systemLanguage == SystemLanguage.Russian) {
            this.gameObject.GetComponent<Text > ().text = LG[0];
        }
        if (Application.systemLanguage == SystemLanguage.English)
        {
            // English is slot 1, after Russian at 0, so the English string is not the first array
            // entry.
            this.gameObject.GetComponent<Text>().text = LG[1];
        }
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            this.gameObject.GetComponent<Text>().text = LG[2];
        }
        // Traditional and Simplified Chinese are separate system languages with separate slots, 2
        // and 3.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            this.gameObject.GetComponent<Text>().text = LG[3];
        }
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // Slots 4 to 8 are Japanese, Arabic, French, Spanish and Portuguese. Inserting a
            // language in the middle would shift every later index and require each label's array
            // to be reordered.
            this.gameObject.GetComponent<Text>().text = LG[4];
        }
        if (Application.systemLanguage == SystemLanguage.Arabic)
        {
            this.gameObject.GetComponent<Text>().text = LG[5];
        }
        if (Application.systemLanguage == SystemLanguage.French)
        {
            this.gameObject.GetComponent<Text>().text = LG[6];
        }
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            this.gameObject.GetComponent<Text>().text = LG[7];
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            this.gameObject.GetComponent<Text>().text = LG[8];
        }
        if (Application.systemLanguage == SystemLanguage.German)
        {
            this.gameObject.GetComponent<Text>().text = LG[9];
        }
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            this.gameObject.GetComponent<Text>().text = LG[10];
        }
        if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            this.gameObject.GetComponent<Text>().text = LG[11];
        }
        if (Application.systemLanguage == SystemLanguage.Polish)
        {
            // Polish is 12 and Vietnamese is 13; the order follows no alphabet, so check this list
            // when adding a translation.
            this.gameObject.GetComponent<Text>().text = LG[12];
        }
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            this.gameObject.GetComponent<Text>().text = LG[13];
        }
        if (Application.systemLanguage == SystemLanguage.Italian)
        {
            this.gameObject.GetComponent<Text>().text = LG[14];
        }
        if (Application.systemLanguage == SystemLanguage.Ukrainian)
        {
            // Ukrainian (15) and Belarusian (22) have their own slots rather than sharing the
            // Russian entry.
            this.gameObject.GetComponent<Text>().text = LG[15];
        }
        if (Application.systemLanguage == SystemLanguage.Romanian)
        {
            this.gameObject.GetComponent<Text>().text = LG[16];
        }
        if (Application.systemLanguage == SystemLanguage.Dutch)
        {
            this.gameObject.GetComponent<Text>().text = LG[17];
        }
        if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            this.gameObject.GetComponent<Text>().text = LG[18];
        }
        if (Application.systemLanguage == SystemLanguage.Hungarian)
        {
            this.gameObject.GetComponent<Text>().text = LG[19];
        }
        if (Application.systemLanguage == SystemLanguage.Greek)
        {
            this.gameObject.GetComponent<Text>().text = LG[20];
        }
        if (Application.systemLanguage == SystemLanguage.Czech)
        {
            this.gameObject.GetComponent<Text>().text = LG[21];
        }
        if (Application.systemLanguage == SystemLanguage.Belarusian)
        {
            this.gameObject.GetComponent<Text>().text = LG[22];
        }
        if (Application.systemLanguage == SystemLanguage.Swedish)
        {
            this.gameObject.GetComponent<Text>().text = LG[23];
        }
        if (Application.systemLanguage == SystemLanguage.Hebrew)
        {
            this.gameObject.GetComponent<Text>().text = LG[24];
        }
        if (Application.systemLanguage == SystemLanguage.Danish)
        {
            this.gameObject.GetComponent<Text>().text = LG[25];
        }
        if (Application.systemLanguage == SystemLanguage.Norwegian)
        {
            this.gameObject.GetComponent<Text>().text = LG[26];
        }
        if (Application.systemLanguage == SystemLanguage.Finnish)
        {
            this.gameObject.GetComponent<Text>().text = LG[27];
        }
        if (Application.systemLanguage == SystemLanguage.Thai)
        {
            // Thai is the highest index, 28, so a label needs 29 strings; a shorter LG throws only
            // on systems whose language maps past its end.
            this.gameObject.GetComponent<Text>().text = LG[28];
        }
    }
}
