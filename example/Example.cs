/*
 * Runs the plugin against stubs: lobby, player, rundown and expedition names come from the
 * arguments, the loadout page is enabled twice, the last menu item is pressed twice, and one
 * request body the board receives is printed.
 */
#:project ../src/Chase.Selletia
#:property PublishAot=false
// Plays GTFO and BepInEx.
using CellMenu;
using Chase.Selletia;
using GameData;
using Globals;
using SNetwork;

SNet.LocalPlayer = new(args[0]);
SNet.Lobby = new() { name = args[1] };
SNet.Lobby.Players.Add(SNet.LocalPlayer);
SNet.Lobby.Players.AddRange(args[4..].Select(name => new SNet_Player(name)));
GameDataBlockBase<RundownDataBlock>.Blocks[Global.RundownIdToLoad] = new() { StorytellingData = { Title = args[2] } };
RundownManager.ActiveExpeditionHeader = args[3];
var board = new LobbyBoard(Environment.GetEnvironmentVariable("SELLETIA_URI"));
new BasePlugin().Load();
var page = new CM_PageLoadout();
page.OnEnable();
page.OnEnable();
var button = UnityEngine.Object.FindObjectsOfType<CM_Item>().Last();
button.OnBtnPressCallback(0);
button.OnBtnPressCallback(0);
Console.WriteLine(board.Receive());
