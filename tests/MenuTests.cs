/*
 * Checks the main menu against a menu scene with a text box and a second scene standing in for the
 * simulation. Each test sets the platform and page address first, since the menu reads them when
 * it starts. Menu() then loads the first scene and runs one frame before the greeting or printed
 * output is checked.
 */
using TMPro;
using UnityEngine;
using Xunit;

namespace ASTERS.Tests
{
    public class MenuTests : World
    {
        TextMeshProUGUI text;
        MainMenu menu;

        /// <summary>
        /// Registers the menu scene as index 0 and the simulation as index 1, loads the menu and
        /// runs one frame.
        /// </summary>
        void Menu()
        {
            Host.AddScene(() =>
            {
                text = Make("Text", Vector3.zero).AddComponent<TextMeshProUGUI>();
                text.text = "Welcome";
                menu = Make("Menu", Vector3.zero).AddComponent<MainMenu>();
                menu.textBox = text;
            });
            Host.AddScene(() => Make("Simulation", Vector3.zero));
            Host.Load(0);
            Host.Frame();
        }

        [Fact]
        public void AWebBuildAppendsTheUserIdFromThePageAddress()
        {
            Application.platform = RuntimePlatform.WebGLPlayer;
            Application.absoluteURL = "index.html?user=42";
            Menu();

            Assert.Equal("Welcome 42", text.text);
            Assert.Contains("Online", Printed);
            Assert.Contains("index.html?user=42", Printed);
        }

        [Fact]
        public void OfflineTheTextStaysAndTheButtonsLoadTheNextSceneOrLeave()
        {
            Menu();
            Assert.Contains("Offline", Printed);
            Assert.Equal("Welcome", text.text);

            menu.ExitSimulation();
            Assert.Contains("about:blank", Printed);

            // The scene switch shows only after the next frame, so the build index is read after
            // Host.Frame.
            menu.StartSimulation();
            Host.Frame();
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.Equal("Simulation", Host.Live()[0].name);
        }
    }
}
