/*
 * Shows one scenario at a time, with a track preview image, its one-based number, its name and its
 * high scores. Back and next buttons step through the scenarios with wrap-around, Play starts the
 * selected one, and Menu returns to SelectModePage. The first scenario shown is
 * History.NextScenario. The button handler only changes scenarioId and raises a flag, and the
 * per-frame HandleUpdate then rebuilds the labels and the preview. History.LastTrackPreview
 * records which preview image is loaded, even across page instances, so it can be unloaded before
 * the next one is loaded.
 */
using System.Linq;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Models;
using UnityEngine;

namespace Project01.Assets.Scripts.Views
{
	/// <summary>
	/// This screen is for player to pick a single scenario to play and see its high scores.
	/// </summary>
	public class ScenarioPage : FutilePage
	{
		/// <summary>
		/// Each high-score line sits (i + 1) * 35 units below the top of the high-scores header.
		/// </summary>
		private const int FLabelVerticalSpacing = 35;
		/// <summary>
		/// Preview image names are this prefix plus the one-based scenario number, so scenarioId 0
		/// loads "Images/Track previews/track 1".
		/// </summary>
		private const string TrackPreviewPrefix = "Images/Track previews/track ";

		private bool isUpdateScreenNeeded;
		
		/// <summary>
		/// Field initializers run before the constructor body, so the count and the starting
		/// selection come from History as it stands when the page is created.
		/// </summary>
		private readonly int totalScenarios = History.Instance.Scenarios.Count;
		private int scenarioId = History.Instance.NextScenario.Id;

		private FSprite background;
		private FLabel headerLabel;
		private FLabel highScoresLabel;
		private FLabel scenarioIdLabel;
		private FLabel scenarioNameLabel;
		private FButton menuButton;
		private FButton playButton;
		private FButton backButton;
		private FButton nextButton;
		/// <summary>
		/// Holds three labels, filled by index in the constructor and rewritten by HandleUpdate.
		/// </summary>
		private FLabel[] highScoreLabels = new FLabel[3];
		private FSprite miniMap;

		public ScenarioPage()
		{
			ListenForUpdate(HandleUpdate);
			
			background = new FSprite(Constants.ScenarioImage);
			AddChild(background);

			// Unloads the preview recorded by an earlier page or selection before loading this
			// one, so only the latest recorded preview stays loaded.
			if (History.Instance.LastTrackPreview != null)
			{
				Futile.atlasManager.UnloadImage(History.Instance.LastTrackPreview);
			}
			var trackPreviewName = TrackPreviewPrefix + (History.Instance.NextScenario.Id + 1);
			History.Instance.LastTrackPreview = trackPreviewName;
			Futile.atlasManager.LoadImage(trackPreviewName);

			// Square preview 60% of the screen height on each side, raised by a twentieth of the
			// height.
			miniMap = new FSprite(trackPreviewName)
 				{
					y = Futile.screen.height / 20f,
					height = Futile.screen.height * 0.6f,
					width = Futile.screen.height * 0.6f
				}; 
			
			// Larger than the preview by height/50 in each dimension, which leaves a frame of
			// height/100 on every side; it is added first so the preview is drawn over it.
			var miniMapBackground = new FSprite(Constants.MinimapBackgroundTexture) {
				y = Futile.screen.height / 20f,
				height = miniMap.height + (Futile.screen.height / 50f),
				width = miniMap.width + (Futile.screen.height / 50f)
			};
			AddChild(miniMapBackground);
			AddChild(miniMap);
			
			headerLabel = new FLabel(Constants.FontNameMedium, SmartLocalization.LanguageManager.Instance.GetTextValue("Views.ScenarioPage.ScenarioMode"))
			{
				anchorX = 0,
				anchorY = 1,
				x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
			};
			AddChild(headerLabel);
			
			highScoresLabel = new FLabel(Constants.FontNameMedium, SmartLocalization.LanguageManager.Instance.GetTextValue("Views.CommonPage.HighScores"))
			{
				anchorX = 1,
				anchorY = 1,
				x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
			};
			AddChild(highScoresLabel);
			
			// One right-aligned label per stored score, stacked under the high-scores header.
			var scores = History.Instance.Scenarios[scenarioId].HighScores;
			for (var i = 0; i < scores.Length; i++)
			{
				var label = new FLabel(Constants.FontNameMedium, string.Empty + scores[i])
				{
					anchorX = 1,
					anchorY = 1,
					x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
					y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - FLabelVerticalSpacing * (i + 1),
				};
				highScoreLabels[i] = label;
				AddChild(label);
			}
			
			menuButton = new FButton(
				Constants.SmallRectangularButton_Normal, Constants.SmallRectangularButton_Down, 
				Constants.SmallRectangularButton_Over, Constants.ButtonClickSound)
			{
				x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
				y = -Futile.screen.halfHeight + Constants.ScreenBorderForControls,
				anchorX = 0,
				anchorY = 0
			};
			menuButton.AddLabel(Constants.FontNameMedium, SmartLocalization.LanguageManager.Instance.GetTextValue("Views.CommonPage.Menu"), Color.white);
			menuButton.SignalRelease += HandleButtonRelease;
			AddChild(menuButton);

			playButton = new FButton(Constants.SmallRectangularButton_Normal, Constants.SmallRectangularButton_Down, 
			                         Constants.SmallRectangularButton_Over, Constants.ButtonClickSound)
			{
				x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
				y = -Futile.screen.halfHeight + Constants.ScreenBorderForControls,
				anchorX = 1,
				anchorY = 0
			};
			playButton.AddLabel(Constants.FontNameMedium, SmartLocalization.LanguageManager.Instance.GetTextValue("Views.CommonPage.Play"), Color.white);
			playButton.SignalRelease += HandleButtonRelease;
			AddChild(playButton);

			// Displayed number is one-based, while scenarioId is zero-based.
			scenarioIdLabel = new FLabel(Constants.FontNameMedium, SmartLocalization.LanguageManager.Instance.GetTextValue("Views.CommonPage.ScenarioNumber") + (scenarioId + 1))
			{
				anchorY = 0,
				y = -Futile.screen.halfHeight + 30
			};
			AddChild(scenarioIdLabel);
			
			scenarioNameLabel = new FLabel(Constants.FontNameMedium, History.Instance.NextScenario.Name)
			{
				anchorY = 0,
				y = -Futile.screen.halfHeight
			};
			AddChild(scenarioNameLabel);

			// Back at x = -87 anchored on its right and next at x = 87 anchored on its left, so
			// the two flank the centred number and name labels.
			backButton = new FButton(
				Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			    Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = -87,
				y = -Futile.screen.halfHeight + 25,
				anchorX = 1,
				anchorY = 0
			};
			backButton.SignalRelease += HandleButtonRelease;
			backButton.AddLabel(Constants.FontNameMedium, "<", Color.white);
			AddChild(backButton);
			
			nextButton = new FButton(
				Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
				Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 87,
				y = -Futile.screen.halfHeight + 25,
				anchorX = 0,
				anchorY = 0
			};
			nextButton.SignalRelease += HandleButtonRelease;
			nextButton.AddLabel(Constants.FontNameMedium, ">", Color.white);
			AddChild(nextButton);
		}
		
		private void HandleButtonRelease(FButton button)
		{
			if (button == menuButton)
			{
				GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
			}
			else if (button == playButton)
			{
				// Picks the scenario whose Id equals scenarioId (First throws if none does), marks
				// the game as not a campaign, resets lives and opens ScenePage with the one-based
				// number.
				History.Instance.PlayingScenario = History.Instance.Scenarios.First(scene => scene.Id == scenarioId);
				History.Instance.IsCampaignSelected = false;
				SceneManager.Instance.Lives = Constants.TotalLives;
				GameStarter.Instance.SwitchToNewPage(new ScenePage(scenarioId + 1));
			}
			else if (button == backButton)
			{
				// Wraps backwards: from 0 with five scenarios, prev is -1 and becomes 5 + (-1) =
				// 4.
				var prev = scenarioId - 1;
				if (prev < 0)
				{
					prev = totalScenarios + prev;
				}
				scenarioId = prev;
				isUpdateScreenNeeded = true;
			}
			else if (button == nextButton)
			{
				// Wraps forward by modulo: from 4 with five scenarios, 5 % 5 = 0.
				var nextScenario = scenarioId + 1;
				scenarioId = nextScenario % totalScenarios;
				isUpdateScreenNeeded = true;
			}
		}

		/// <summary>
		/// Runs every frame but only acts after a back or next press; the flag is cleared before
		/// the refresh.
		/// </summary>
		protected void HandleUpdate()
		{
			if (isUpdateScreenNeeded)
			{
				isUpdateScreenNeeded = false;

				var isScenarioEnabled = History.Instance.Scenarios[scenarioId].IsEnabled;
				scenarioIdLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Views.CommonPage.ScenarioNumber") + (scenarioId + 1);
				scenarioNameLabel.text = History.Instance.Scenarios[scenarioId].Name;
				// Play is hidden for scenarios that are not enabled, so they cannot be started
				// from here.
				playButton.isVisible = isScenarioEnabled;
				
				var scores = History.Instance.Scenarios[scenarioId].HighScores;
				for (var i = 0; i < scores.Length; i++)
				{
					highScoreLabels[i].text = scores[i].ToString();
				}

				if (History.Instance.LastTrackPreview != null)
				{
					Futile.atlasManager.UnloadImage(History.Instance.LastTrackPreview);
				}
				// Disabled scenarios use a separate image name with "_locked" appended, for
				// example scenarioId 2 loads the prefix plus "3_locked".
				var trackPreviewName = isScenarioEnabled ? TrackPreviewPrefix + (scenarioId + 1) : TrackPreviewPrefix + (scenarioId + 1) + "_locked";
				History.Instance.LastTrackPreview = trackPreviewName;
				Futile.atlasManager.LoadImage(trackPreviewName);

				// The sprite is replaced rather than edited: the old one is removed and a new one
				// built from the freshly loaded image is added. Being added last, it is drawn
				// above the other children.
				RemoveChild(miniMap);
				miniMap = new FSprite(trackPreviewName)
 				{
					y = Futile.screen.height/20f,
					height = Futile.screen.height * 0.6f,
					width = Futile.screen.height * 0.6f
				};
				AddChild(miniMap);
			}
		}
	}
}
