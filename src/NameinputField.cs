/*
 * Settings-screen inputs: LoadPlayerPrefs fills the three fields from PlayerPrefs, and Enter or a
 * call to SavePlayerPrefs writes their raw text back under the keys GManager and NotesManager
 * read. Nothing is checked here; GManager falls back to its defaults when speed or offset does not
 * parse.
 */
using UnityEngine;
using TMPro;

public class NameinputField : MonoBehaviour
{
    [SerializeField]
    TMP_InputField nameInputField;
    [SerializeField]
    TMP_InputField speedInputField;
    [SerializeField]
    TMP_InputField offsetInputField;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            SavePlayerPrefs();
        }
    }
    public void LoadPlayerPrefs()
    {
        nameInputField.text = PlayerPrefs.GetString("UserName","名無し");
        speedInputField.text = PlayerPrefs.GetString("NoteSpeed", "10");
        offsetInputField.text = PlayerPrefs.GetString("Offset", "0");
    }
    public void SavePlayerPrefs()
    {
        PlayerPrefs.SetString("UserName", nameInputField.text);
        PlayerPrefs.SetString("NoteSpeed", speedInputField.text);
        PlayerPrefs.SetString("Offset", offsetInputField.text);

        PlayerPrefs.Save();
    }
}
