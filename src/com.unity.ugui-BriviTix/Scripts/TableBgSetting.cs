/*
 * Keeps the table background choice. Start hooks every UIToggle in the scene, then turns on the
 * toggle at the saved TableBG index and turns the rest off. Selecting a toggle named TableBG1 to
 * TableBG4 stores index 0 to 3.
 */
using UnityEngine;
using System;

public class TableBgSetting : MonoBehaviour
{
    public GameObject[] TableColor;

    // Use this for initialization
    void Start()
    {
        UIToggle[] TogleGroup = FindObjectsOfType<UIToggle>();
        foreach (UIToggle Unitoggle in TogleGroup)
        {
            EventDelegate.Add(Unitoggle.onChange, OnToggleValueChangeEvent);
        }

        // An unset TableBG key reads as 0, so the first colour is selected by default. An index
        // outside TableColor turns every toggle off.
        ReInitTableColr(PlayerPrefs.GetInt("TableBG"));

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ReInitTableColr(int ColorIndex)
    {
        for (int i = 0; i < TableColor.Length; i++)
        {
            if (i == ColorIndex)
            {
                TableColor[i].transform.GetComponent<UIToggle>().value = true;
            }
            else
            {
                TableColor[i].transform.GetComponent<UIToggle>().value = false;
            }
        }
    }

    private void OnToggleValueChangeEvent()
    {
        int ColorIndex = 0;

        Transform Toggle;
        Toggle = UIToggle.current.transform;
        // Toggles with other names, and events where a toggle turns off, write nothing, so only
        // the newly selected toggle saves its index.
        if (Toggle.name.Equals("TableBG1") && UIToggle.current.value)
        {
            ColorIndex = 0;
            PlayerPrefs.SetInt("TableBG", ColorIndex);
        }

        if (Toggle.name.Equals("TableBG2") && UIToggle.current.value)
        {
            ColorIndex = 1;
            PlayerPrefs.SetInt("TableBG", ColorIndex);
        }

        if (Toggle.name.Equals("TableBG3") && UIToggle.current.value)
        {
            ColorIndex = 2;
            PlayerPrefs.SetInt("TableBG", ColorIndex);
        }

        if (Toggle.name.Equals("TableBG4") && UIToggle.current.value)
        {
            ColorIndex = 3;
            PlayerPrefs.SetInt("TableBG", ColorIndex);
        }
    }
}
