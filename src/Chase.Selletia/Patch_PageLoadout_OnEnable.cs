/*
 * Adds a notice and an announce button to the loadout page, and posts the lobby's details as JSON
 * when the button is pressed. The Harmony postfix on CM_PageLoadout.OnEnable builds the UI once.
 * Its callback, BtnCall, gathers five strings, escapes them with JsonEscape and uploads them from
 * a new thread. A shared sending flag drops presses while an upload is in flight.
 */
using BepInEx;
using BepInEx.IL2CPP;
using System;
using HarmonyLib;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using TMPro;
using CellMenu;
using SNetwork;
using GameData;
using Globals;

namespace Chase.Selletia
{
    [HarmonyPatch(typeof(CM_PageLoadout), "OnEnable")]
    class Patch_PageLoadout_OnEnable
    {
        static string ButtonContent { get; } = "Announce Lobby";
        static string NoticeContent { get; } = "Clicking the button below will announce your lobby to the <u>GTFO Modding Discord</u> for others to join.";
        static float NoticeYoff { get; } = 250f;
        static float ButtonYoff { get; } = 150f;
        /// <summary>
        /// The SELLETIA_URI environment variable, read once at type initialization, overrides the
        /// default endpoint.
        /// </summary>
        static string URI { get; } = Environment.GetEnvironmentVariable("SELLETIA_URI") ?? "https://lobby-board.example/api/lfg";
        /// <summary>
        /// Volatile because sending is cleared on the upload thread and read on the UI thread.
        /// </summary>
        static volatile bool sending = false, initialized = false;

        static void Postfix(CM_PageLoadout __instance)
        {
            // OnEnable runs each time the page is shown, so this flag stops the notice and button
            // from being added twice.
            if (initialized) return;
            initialized = true;

            var notice = new GameObject().AddComponent<TextMeshPro>();
            notice.transform.parent = __instance.m_movingContentHolder;
            notice.transform.localPosition = new Vector3(0f, NoticeYoff, 0f);
            notice.SetText(NoticeContent);

            // Cloning the copy-lobby-ID button keeps its setup, and then its position, label and
            // callback are replaced.
            var button = GameObject.Instantiate(__instance.m_copyLobbyIdButton, __instance.m_movingContentHolder);
            button.transform.localPosition = new Vector3(0f, ButtonYoff, 0f);
            button.SetText(ButtonContent);
            button.OnBtnPressCallback = (Action<int>)BtnCall;
        }

        public static void BtnCall(int i)
        {
            BasePlugin.Console.LogDebug("Button callback success");
            // A press that comes before the previous upload finishes is ignored, and finally
            // clears the flag whether the upload succeeds or fails.
            if (sending) return;
            sending = true;

            var gamertag = SNet.LocalPlayer.NickName;
            var lobbyID = SNet.Lobby.name;
            var rundownName = GameDataBlockBase<RundownDataBlock>.GetBlock(Global.RundownIdToLoad).StorytellingData.Title;
            var levelName = RundownManager.ActiveExpeditionHeader;
            var playerCount = SNet.Lobby.Players.Count.ToString();

            // Every value is sent as a JSON string, and that includes the player count.
            var request = @"{ ""player"": """ + JsonEscape(gamertag) + @""", ""lobbyID"": """ + JsonEscape(lobbyID) + @""", ""rundownName"": """ + JsonEscape(rundownName) + @""", ""levelName"": """ + JsonEscape(levelName) + @""", ""playerCount"": """ + JsonEscape(playerCount) + @""" }";
            new Thread(async () => {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        client.Headers[HttpRequestHeader.ContentType] = "application/json";
                        await client.UploadStringTaskAsync(URI, "POST", request);
                    }
                }
                catch (Exception ex)
                {
                    BasePlugin.Console.LogError(ex);
                }
                finally
                {
                    sending = false;
                }
            }).Start();

            BasePlugin.Console.LogDebug("Form data");
            BasePlugin.Console.LogDebug(gamertag);
            BasePlugin.Console.LogDebug(lobbyID);
            BasePlugin.Console.LogDebug(rundownName);
            BasePlugin.Console.LogDebug(levelName);
            BasePlugin.Console.LogDebug(playerCount);
        }

        static string JsonEscape(string value)
        {
            // Null becomes empty. Backslashes are escaped before quotes, so the backslashes added
            // for quotes are not doubled.
            if (value == null) return string.Empty;
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
