/*
 * Checks SignController and SignTracking. Sign builds a sign with two child canvases, each holding
 * an Image. Shows reads back the sprite names: both sides for a hall sign, the first side only for
 * a door sign. The NodeSystem in the scene supplies the node pairs that decide whether a sign
 * shows go, stop or reverse. The second test reads SignTracking's private flag through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ASTERS.Tests
{
    public class SignTests : World
    {
        /// <summary>
        /// Named sprites let Shows report which sprite a sign chose by name alone.
        /// </summary>
        static readonly Sprite go = new Sprite { name = "go" }, stop = new Sprite { name = "stop" }, reverse = new Sprite { name = "reverse" };

        internal static SignController Sign(SignController.SignType type, int from, int to)
        {
            var sign = Make("Sign", Vector3.zero);
            // Two canvases give a hall sign its two faces; a door sign uses only the first.
            for (int side = 0; side < 2; side++)
            {
                var canvas = Make("Canvas", Vector3.zero);
                canvas.transform.SetParent(sign.transform);
                canvas.AddComponent<Canvas>();
                canvas.AddComponent<Image>();
            }
            var controller = sign.AddComponent<SignController>();
            controller.signType = type;
            controller.fromInt = from;
            controller.toInt = to;
            controller.goSprite = go;
            controller.stopSprite = stop;
            controller.goSpriteReverse = reverse;
            return controller;
        }

        internal static string Shows(SignController sign)
        {
            var images = sign.GetComponentsInChildren<Image>();
            // A hall sign gives "front/back", for example "stop/reverse"; any other type gives one
            // name.
            return sign.signType == SignController.SignType.HallSign
                ? images[0].sprite.name + "/" + images[1].sprite.name
                : images[0].sprite.name;
        }

        [Fact]
        public void EachSignShowsGoStopOrReverseFromTheNodeGraph()
        {
            var signs = new List<SignController>();
            NodeSystem nodes = null;
            Scene(() =>
            {
                nodes = Make("Node system", Vector3.zero).AddComponent<NodeSystem>();
                foreach (var type in new[] { SignController.SignType.HallSign, SignController.SignType.DoorSign })
                {
                    signs.Add(Sign(type, 1, 2));
                    signs.Add(Sign(type, 2, 1));
                    // Signs from 30 to 31 name nodes outside the graph, so every face shows stop.
                    signs.Add(Sign(type, 30, 31));
                }
            });
            Host.Frame();

            // The order is hall 1→2, 2→1, 30→31, then door in the same order.
            Assert.Equal(new[] { "stop/reverse", "go/stop", "stop/stop", "go", "stop", "stop" }, signs.ConvertAll(Shows));

            // With the single pair 2→1, the 1→2 and 2→1 results swap for both sign types. The test
            // expects this without another frame.
            nodes.NodePairList = new List<int[]> { new[] { 2, 1 } };
            Assert.Equal(new[] { "go/stop", "stop/reverse", "stop/stop", "stop", "go", "stop" }, signs.ConvertAll(Shows));
        }

        [Fact]
        public void TheTrackingTriggerNotesWhoPassedButNotTheShooter()
        {
            SignTracking tracking = null;
            GameObject shooter = null, civilian = null;
            Scene(() =>
            {
                tracking = Make("Node3_tracker", Vector3.zero).AddComponent<SignTracking>();
                Box(tracking.gameObject, new Vector3(2, 2, 2), true);
                shooter = Make("shooter", new Vector3(5, 0, 0), "shooter");
                Box(shooter, Vector3.one);
                civilian = Make("Civilian", new Vector3(-5, 0, 0), "civ");
                Box(civilian, Vector3.one);
            });
            // triggered is non-public, so it is read through reflection after each frame.
            var triggered = typeof(SignTracking).GetField("triggered", BindingFlags.Instance | BindingFlags.NonPublic);

            // Only a trigger entry is checked: the shooter enters first and must not set the flag.
            shooter.transform.position = Vector3.zero;
            Host.Frame();
            Assert.False((bool)triggered.GetValue(tracking));

            civilian.transform.position = Vector3.zero;
            Host.Frame();
            Assert.True((bool)triggered.GetValue(tracking));
        }
    }
}
