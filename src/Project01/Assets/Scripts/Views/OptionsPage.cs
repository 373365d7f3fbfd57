/*
 * Builds the options screen: rows of name label, minus and plus buttons and value label for music
 * volume, sound volume and rotational speed, a row whose single button cycles difficulty, and an
 * "ok" button. The constructor copies the current settings from GameInfo into private working
 * fields. Button presses change only those fields and raise dirty flags. The per-frame
 * HandleUpdate then rewrites the labels, applies the sound volume and, when music volume changed,
 * restarts the music. Save writes the fields back to GameInfo and persists them, and it runs only
 * when "ok" is released, just before switching to SelectModePage.
 */
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Controllers.IO;
using Project01.Assets.Scripts.Models;
using SmartLocalization;
using UnityEngine;

namespace Project01.Assets.Scripts.Views
{
	/// <summary>
	/// This screen allows player to change music and sound volume, rotational speed and difficulty.
	/// </summary>
	public class OptionsPage : FutilePage
	{
		/// <summary>
		/// Vertical distance in screen units between consecutive option rows; each row sits
		/// separatorCounter times this far below the header line.
		/// </summary>
		private const float Separator = 45f;

		/// <summary>
		/// Row index, incremented with ++ only when a row's name label is built; that row's buttons
		/// and value label read it without incrementing, so they share the row's y. Second row: y =
		/// halfHeight - 2 * ScreenBorderForControls - 90.
		/// </summary>
		private int separatorCounter;
		/// <summary>
		/// Working copies of the settings; the buttons edit these, and GameInfo sees the changes
		/// only through Save.
		/// </summary>
		private int musicVolumeLevel;
		private int soundsVolumeLevel;
		private int rotationalSpeedLevel;
		/// <summary>
		/// Read from GameInfo and written back by Save; no control on this page changes it.
		/// </summary>
		private int fxSetting;
		private int difficultySetting;
		
		/// <summary>
		/// Set by the button handler and cleared by HandleUpdate, so labels and audio are refreshed
		/// once, on the next frame after a press.
		/// </summary>
		private bool isUpdateScreenNeeded;
		/// <summary>
		/// Kept apart from the general flag so the music track is restarted only when the music
		/// volume itself changed.
		/// </summary>
		private bool isMusicVolumeChanged;
		
		private FSprite background;
		private FLabel optionsLabel;
		private FLabel musicVolumeLabel;
		private FLabel musicVolumeLevelLabel;
		private FLabel soundsVolumeLabel;
		private FLabel soundsVolumeLevelLabel;
		private FLabel rotationalSpeedLabel;
		private FLabel rotationalSpeedLevelLabel;
		private FLabel difficultyLabel;
		private FLabel difficultyLevelLabel;
		private FButton returnButton;
		private FButton minusMusicVolumeButton;
		private FButton plusMusicVolumeButton;
		private FButton minusSoundsVolumeButton;
		private FButton plusSoundsVolumeButton;
		private FButton minusRotationalSpeedButton;
		private FButton plusRotationalSpeedButton;
		private FButton difficultyLevelChanger;

		public OptionsPage()
		{
			// Medium font when either screen side is at least 800 units, otherwise small: 1280x720
			// gets medium because the width qualifies, 480x320 gets small. The header and "ok"
			// label always use medium.
			var font = Futile.screen.height >= 800 || Futile.screen.width >= 800 ? Constants.FontNameMedium : Constants.FontNameSmall;

			// Seeds the working fields so the screen opens showing the saved values.
			musicVolumeLevel = GameInfo.Instance.MusicVolume;
			soundsVolumeLevel = GameInfo.Instance.AudioVolume;
			rotationalSpeedLevel = GameInfo.Instance.RotationalSpeed;
			fxSetting = GameInfo.Instance.GraphicsDetailLevel;
			difficultySetting = GameInfo.Instance.DifficultyLevel;
			
			// Registers the per-frame callback that applies whatever the button handler marked as
			// pending.
			ListenForUpdate(HandleUpdate);

			background = new FSprite(Constants.ScenarioImage);
			AddChild(background);

			// anchorY = 1 places the header's top edge two control borders below the top of the
			// screen.
			optionsLabel = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.OptionsPage.Header"))
			{
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2,
				anchorY = 1
			};
			AddChild(optionsLabel);
            
			// Name labels are right-anchored at x = -5 and controls start left-anchored at x = 5,
			// so each name ends just left of centre and its controls begin just right of it.
			musicVolumeLabel = new FLabel(font, LanguageManager.Instance.GetTextValue("Views.OptionsPage.MusicVolume"))
			{
				x = -5,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - ++separatorCounter * Separator,
				anchorX = 1,
				anchorY = 1
			};
			AddChild(musicVolumeLabel);
			
			// Raised by a third of the label's text height so the button lines up with the text
			// beside it.
			minusMusicVolumeButton = new FButton(Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			                             Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 5,
				y = musicVolumeLabel.y + (musicVolumeLabel.textRect.height / 3),
				anchorX = 0,
				anchorY = 1
			};
			minusMusicVolumeButton.AddLabel(font, "-", Color.white);
			// Every button shares HandleButtonRelease, which tells them apart by reference.
			minusMusicVolumeButton.SignalRelease += HandleButtonRelease;
			AddChild(minusMusicVolumeButton);

			// Right-anchored at x = 105, so the number ends between the minus button at x = 5 and
			// the plus button at x = 115; separatorCounter is read without incrementing, which
			// keeps it on the same row.
			musicVolumeLevelLabel = new FLabel(font, musicVolumeLevel.ToString())
			{
				x = 105,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - separatorCounter * Separator,
				anchorX = 1,
				anchorY = 1
			};
			AddChild(musicVolumeLevelLabel);
			
			plusMusicVolumeButton = new FButton(Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			                             Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 115,
				y = musicVolumeLabel.y + (musicVolumeLabel.textRect.height / 3),
				anchorX = 0,
				anchorY = 1
			};
			plusMusicVolumeButton.AddLabel(font, "+", Color.white);
			plusMusicVolumeButton.SignalRelease += HandleButtonRelease;
			AddChild(plusMusicVolumeButton);
           
			// Second row; the pre-increment moves it one Separator below the music row.
			soundsVolumeLabel = new FLabel(font, LanguageManager.Instance.GetTextValue("Views.OptionsPage.AudioVolume"))
			{
				x = -5,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - ++separatorCounter * Separator,
				anchorX = 1,
				anchorY = 1
			};
			AddChild(soundsVolumeLabel);
			
			minusSoundsVolumeButton = new FButton(Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			                             Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 5,
				y = soundsVolumeLabel.y + (soundsVolumeLabel.textRect.height / 3),
				anchorX = 0,
				anchorY = 1
			};
			minusSoundsVolumeButton.AddLabel(font, "-", Color.white);
			minusSoundsVolumeButton.SignalRelease += HandleButtonRelease;
			AddChild(minusSoundsVolumeButton);

			soundsVolumeLevelLabel = new FLabel(font, soundsVolumeLevel.ToString())
			{
				x = 105,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - separatorCounter * Separator,
				anchorX = 1,
				anchorY = 1
			};
			AddChild(soundsVolumeLevelLabel);
			
			plusSoundsVolumeButton = new FButton(Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			                             Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 115,
				y = soundsVolumeLabel.y + (soundsVolumeLabel.textRect.height / 3),
				anchorX = 0,
				anchorY = 1
			};
			plusSoundsVolumeButton.AddLabel(font, "+", Color.white);
			plusSoundsVolumeButton.SignalRelease += HandleButtonRelease;
			AddChild(plusSoundsVolumeButton);
			
			// Third row.
			rotationalSpeedLabel = new FLabel(font, LanguageManager.Instance.GetTextValue("Views.OptionsPage.RotationalSpeed"))
			{
				x = -5,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - ++separatorCounter * Separator,
				anchorX = 1,
				anchorY = 1
			};
			AddChild(rotationalSpeedLabel);
			
			minusRotationalSpeedButton = new FButton(Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			                             Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 5,
				y = rotationalSpeedLabel.y + (rotationalSpeedLabel.textRect.height / 3),
				anchorX = 0,
				anchorY = 1
			};
			minusRotationalSpeedButton.AddLabel(font, "-", Color.white);
			minusRotationalSpeedButton.SignalRelease += HandleButtonRelease;
			AddChild(minusRotationalSpeedButton);
			
			rotationalSpeedLevelLabel = new FLabel(font, rotationalSpeedLevel.ToString())
			{
				x = 105,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - separatorCounter * Separator,
				anchorX = 1,
				anchorY = 1
			};
			AddChild(rotationalSpeedLevelLabel);
			
			plusRotationalSpeedButton = new FButton(Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			                             Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 115,
				y = rotationalSpeedLabel.y + (rotationalSpeedLabel.textRect.height / 3),
				anchorX = 0,
				anchorY = 1
			};
			plusRotationalSpeedButton.AddLabel(font, "+", Color.white);
			plusRotationalSpeedButton.SignalRelease += HandleButtonRelease;
			AddChild(plusRotationalSpeedButton);
			
			// Fourth row; difficulty has one ">" button that cycles values instead of a minus and
			// plus pair.
			difficultyLabel = new FLabel(font, LanguageManager.Instance.GetTextValue("Views.OptionsPage.Difficulty"))
			{
				x = -5,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - ++separatorCounter * Separator,
				anchorX = 1,
				anchorY = 1
			};
			AddChild(difficultyLabel);
			
			difficultyLevelChanger = new FButton(Constants.StandardSquaredButton_Normal, Constants.StandardSquaredButton_Down, 
			                             Constants.StandardSquaredButton_Over, Constants.ButtonClickSound)
			{
				x = 5,
				y = difficultyLabel.y + (difficultyLabel.textRect.height / 3),
				anchorX = 0,
				anchorY = 1
			};
			difficultyLevelChanger.AddLabel(font, ">", Color.white);
			difficultyLevelChanger.SignalRelease += HandleButtonRelease;
			AddChild(difficultyLevelChanger);
			
			// Left-anchored at x = 55, to the right of the cycling button, and filled with the
			// localized name of the current difficulty.
			difficultyLevelLabel = new FLabel(font, DifficultyDetailToString())
			{
				x = 55,
				y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 2 - separatorCounter * Separator,
				anchorX = 0,
				anchorY = 1
			};
			AddChild(difficultyLevelLabel);

			// Bottom-anchored two control borders above the lower screen edge; its "ok" text is a
			// literal rather than a localized string.
			returnButton = new FButton(Constants.StandardRectangularButton_Normal, Constants.StandardRectangularButton_Down, 
			                           Constants.StandardRectangularButton_Over, Constants.ButtonClickSound)
			{
				y = -Futile.screen.halfHeight + 2 * Constants.ScreenBorderForControls,
				anchorY = 0
			};
			returnButton.AddLabel(Constants.FontNameMedium, "ok", Color.white);
			returnButton.SignalRelease += HandleButtonRelease;
			AddChild(returnButton);
		}

		/// <summary>
		/// Each check compares the released button with one field, and a button matches at most one
		/// of them.
		/// </summary>
		private void HandleButtonRelease(FButton button)
		{
			if(button == returnButton)
			{
				// Saving before the switch is what commits the edits; leaving without it keeps
				// GameInfo and the stored configuration unchanged.
				Save();
				GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
			}

			if(button == minusMusicVolumeButton)
			{
				// Steps of 10 that wrap: 0 minus 10 gives -10, which becomes 100, and 100 plus 10
				// gives 110, which becomes 0, so values cycle through 0..100.
				var level = musicVolumeLevel - 10;
				musicVolumeLevel = level < 0 ? 100 : level;
				isUpdateScreenNeeded = true;
				isMusicVolumeChanged = true;
			}

			if(button == plusMusicVolumeButton)
			{
				var level = musicVolumeLevel + 10;
				musicVolumeLevel = level > 100 ? 0 : level;
				isUpdateScreenNeeded = true;
				isMusicVolumeChanged = true;
			}
			
			if(button == minusSoundsVolumeButton)
			{
				// No music flag here; the sound volume is applied through Loudness on every
				// refresh.
				var level = soundsVolumeLevel - 10;
				soundsVolumeLevel = level < 0 ? 100 : level;
				isUpdateScreenNeeded = true;
			}

			if(button == plusSoundsVolumeButton)
			{
				var level = soundsVolumeLevel + 10;
				soundsVolumeLevel = level > 100 ? 0 : level;
				isUpdateScreenNeeded = true;
			}
			
			if(button == minusRotationalSpeedButton)
			{
				// Range 50..120 in steps of 10: 50 minus 10 gives 40, which wraps to 120, and 120
				// plus 10 gives 130, which wraps to 50.
				var level = rotationalSpeedLevel - 10;
				rotationalSpeedLevel = level < 50 ? 120 : level;
				isUpdateScreenNeeded = true;
			}

			if(button == plusRotationalSpeedButton)
			{
				var level = rotationalSpeedLevel + 10;
				rotationalSpeedLevel = level > 120 ? 50 : level;
				isUpdateScreenNeeded = true;
			}
			
			if(button == difficultyLevelChanger)
			{
				// Cycles 0 → 1 → 2 → 0; a stored value outside that range still lands in it after
				// one press, for example 5 becomes 6 % 3 = 0.
				difficultySetting = (difficultySetting + 1) % 3;
				isUpdateScreenNeeded = true;
			}
		}

		/// <summary>
		/// Does nothing until a flag is raised; it clears the flag first and then rewrites all four
		/// value labels, whichever one changed.
		/// </summary>
		protected void HandleUpdate()
		{
			if (isUpdateScreenNeeded)
			{
				isUpdateScreenNeeded = false;
				
				musicVolumeLevelLabel.text = musicVolumeLevel.ToString();
				soundsVolumeLevelLabel.text = soundsVolumeLevel.ToString();
				rotationalSpeedLevelLabel.text = rotationalSpeedLevel.ToString();
				difficultyLevelLabel.text = DifficultyDetailToString();
				// Applied as a 0..1 fraction, so 70 becomes 0.7. This runs after any change, not
				// only sound changes.
				Loudness.OfListener = soundsVolumeLevel / 100f;

				if (isMusicVolumeChanged)
				{
					isMusicVolumeChanged = false;
					// Stops the music and starts it again with the track AudioManager reports, at
					// the new volume as a fraction (for example 40 gives 0.4).
					FSoundManager.StopMusic();
					FSoundManager.PlayMusic(AudioManager.Instance.GetActualTrack(), musicVolumeLevel / 100f);
				}
			}
		}

		/// <summary>
		/// Copies all five working fields into GameInfo, then asks Persist to write the
		/// configuration, so it can be called only after the constructor has seeded the fields.
		/// </summary>
		internal void Save()
		{
			GameInfo.Instance.MusicVolume = musicVolumeLevel;
			GameInfo.Instance.AudioVolume = soundsVolumeLevel;
			GameInfo.Instance.GraphicsDetailLevel = fxSetting;
			GameInfo.Instance.DifficultyLevel = difficultySetting;
			GameInfo.Instance.RotationalSpeed = rotationalSpeedLevel;
			
			Persist.Instance.SaveConfiguration();
		}
		
		/// <summary>
		/// Maps 0, 1 and 2 to the localized low, medium and high detail names; any other value
		/// falls back to the low-detail text.
		/// </summary>
		private string GfxDetailToString()
		{
			switch (fxSetting)
			{
				case 0:
					return LanguageManager.Instance.GetTextValue("Views.OptionsPage.LowDetail");
				case 1:
					return LanguageManager.Instance.GetTextValue("Views.OptionsPage.MediumDetail");
				case 2:
					return LanguageManager.Instance.GetTextValue("Views.OptionsPage.HighDetail");
			}
			return LanguageManager.Instance.GetTextValue("Views.OptionsPage.LowDetail");
		}

		/// <summary>
		/// Maps 0, 1 and 2 to the localized easy, medium and hard names; any other value shows the
		/// easy text but leaves difficultySetting unchanged.
		/// </summary>
		private string DifficultyDetailToString()
		{
			switch (difficultySetting)
			{
				case 0:
					return LanguageManager.Instance.GetTextValue("Views.OptionsPage.DifficultyEasy");
				case 1:
					return LanguageManager.Instance.GetTextValue("Views.OptionsPage.DifficultyMedium");
				case 2:
					return LanguageManager.Instance.GetTextValue("Views.OptionsPage.DifficultyHard");
			}
			return LanguageManager.Instance.GetTextValue("Views.OptionsPage.DifficultyEasy");
		}
	}
}
