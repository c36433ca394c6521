/*
 * Start menu that, in a WebGL build, appends the user id from the page address to textBox and
 * offers buttons to load the next scene or leave the page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{   
    string userID;

    public string url;

    public TMPro.TextMeshProUGUI textBox; 


    // Start is called before the first frame update
    void Start()
    {
        //Check if WebGL build is online or offline. 
        if(Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Debug.Log("Online");
            Debug.Log(Application.absoluteURL);
            // The id is the text after the first '=': "index.html?user=42" gives "42"; with a
            // second '=', only the text between the first two is kept.
            string[] urlParts = Application.absoluteURL.Split('=');
            if (urlParts.Length > 1)
            {
                userID = urlParts[1];
                textBox.text += " " + userID;
            }

        }
        else
        {
            Debug.Log("Offline");
        }
    }

    //Starts the Main Scene. 
    public void StartSimulation()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    //Exits the browser to the browser's blank site. 
    public void ExitSimulation()
    {
        Application.OpenURL("about:blank");
    }




}
