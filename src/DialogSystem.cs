/*
 * Shows a text file one line at a time in a dialog box while the game is paused. OnEnable loads
 * the assigned TextAsset into textList and shows the first line. Each L press in Update shows the
 * next line. Once index reaches the end, the next press hides the box, unpauses and resets index.
 * A line that is just a letter from A to E selects the matching face sprite and is skipped, so the
 * line after it is the one displayed.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class DialogSystem : MonoBehaviour
{
    public List<string> textList = new List<string>();
    public Text textLabel;
    public Image faceImage;
    public TextAsset file;

    public int index;
    public Sprite[] face;
    
    private void OnEnable()
    {
        // Freezes time-scaled gameplay; Update still runs and reads input, so L keeps working
        // while paused.
        Time.timeScale = 0;
        GetTextFromFile(file);
        // Markers only match with a trailing carriage return, as left by splitting CRLF text on
        // '\n'.
        switch (textList[index])
        {
            case "A\r":
                faceImage.sprite = face[0];
                index++;
                break;
            case "B\r":
                faceImage.sprite = face[1];
                index++;
                break;
            case "C\r":
                faceImage.sprite = face[2];
                index++;
                break;
            case "D\r":
                faceImage.sprite = face[3];
                index++;
                break;
            case "E\r":
                faceImage.sprite = face[4];
                index++;
                break;
        }
        textLabel.text = textList[index];
        index++;
    }

    private void Update()
    {
        // Checked before the advance branch so textList[index] is never read past the last line.
        if (Input.GetKeyDown(KeyCode.L) && index == textList.Count)
        {
            Time.timeScale = 1;
            gameObject.SetActive(false);
            index = 0;
            return;
        }
 
        if (Input.GetKeyDown(KeyCode.L))
        {
            switch (textList[index])
            {
                case "A\r":
                    faceImage.sprite = face[0];
                    index++;
                    break;
                case "B\r":
                    faceImage.sprite = face[1];
                    index++;
                    break;
                case "C\r":
                    faceImage.sprite = face[2];
                    index++;
                    break;
                case "D\r":
                    faceImage.sprite = face[3];
                    index++;
                    break;
                case "E\r":
                    faceImage.sprite = face[4];
                    index++;
                    break;
            }
            textLabel.text = textList[index];
            index++;
        }
    }

    public void GetTextFromFile(TextAsset file)
    {
        textList.Clear();
        index = 0;
        var lineData = file.text.Split('\n');
 
        foreach (var line in lineData)
        {
            textList.Add(line);
        }
    }
}
