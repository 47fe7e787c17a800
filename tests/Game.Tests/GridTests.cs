/*
 * Drives the puzzle grid through GameRun and checks the grid's state and what NuiControlRenderer
 * draws. Each test plays from the first puzzle at column 9, row 8.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GridTests
	{
		/// <summary>
		/// Maps section (gx, gy) and square s (0–80, row-major) to a cell of a sheet 171 cells
		/// wide, that is 19 sections of 9. For example, gx 3, gy 5, s 10 gives (45 + 1) * 171 + 27
		/// + 1 = 7894.
		/// </summary>
		static int Cell(int gx, int gy, int s)
		{
			return (gy * 9 + s / 9) * 171 + gx * 9 + s % 9;
		}

		[Fact]
		public void SquareShowsItsSheetCellOfTheOpenPuzzle()
		{
			GameRun.Play();
			// gridX and gridY are in cells, so section column 3 is at cell 27.
			Grid.comp.gridX = 3 * 9;
			Grid.comp.gridY = 5 * 9;
			Grid.comp.updateValidGrids();
			Grid.comp.getGridLetters();
			// validGrids[0] holds the section index gy * 19 + gx, here 98.
			Assert.Equal(5 * 19 + 3, Grid.comp.validGrids[0]);
			int solved = 0;
			for (int s = 0; s < 81; s++)
			{
				string expected = null;
				// Only solved squares draw a digit, and it must be their answer; open squares must
				// draw none, which FirstOrDefault reports as null.
				if (PlayerProgress.GetSolvedGridStatus(Cell(3, 5, s)) != 0)
				{
					expected = TextDataCreator.comp.getNumberAnswer(Cell(3, 5, s)).ToString();
					solved++;
				}
				Assert.Equal(expected, NuiControlRenderer.Screen().Where(d => d.name == "digit" + s).Select(d => d.text).FirstOrDefault());
			}
			// The puzzle must have given squares and at least one open square.
			Assert.InRange(solved, 17, 80);
		}

		[Fact]
		public void MapTapOpensTitleBoxOrSectionLocked()
		{
			GameRun.Play();
			Grid.comp.SetMapMode();
			Host.Run(0.5f);
			// Map icons sit 34.7 units apart from (-314, 317.3), so column 9, row 8 is section
			// 161, the first puzzle.
			GameRun.TapAt(-314f + 9 * 34.7f, 317.3f - 8 * 34.7f);
			Assert.Equal(8 * 19 + 9, Grid.comp.validGrids[0]);
			Assert.False(Titles.comp.titleboxContainer.hidden);
			Host.Run(1f);
			GameRun.Tap("titleboxxButton");
			Assert.True(Titles.comp.titleboxContainer.hidden);

			// The section to its right must still be locked, so the tap raises SECTION_LOCKED
			// instead of the title box.
			Assert.True(PlayerProgress.IsThisPuzzleLocked(8 * 19 + 10));
			GameRun.TapAt(-314f + 10 * 34.7f, 317.3f - 8 * 34.7f);
			Host.Run(0.5f);
			Assert.Equal(8 * 19 + 10, Grid.comp.validGrids[0]);
			Assert.True(Popup.comp.doingPopup);
			Assert.Equal(Popup.popupid.SECTION_LOCKED, Popup.comp.popupID);
			Assert.True(Titles.comp.titleboxContainer.hidden);
		}

		[Fact]
		public void TapInPuzzleViewSelectsThatSquare()
		{
			GameRun.Play();
			// Picks the first open square of section 161; a second pass picks the first given one.
			int open = Enumerable.Range(0, 81).First(s => PlayerProgress.GetSolvedGridStatus(Cell(9, 8, s)) == 0);
			GameRun.Tap("square" + open);
			Assert.Equal(open, Grid.comp.starthighlightedLetter);
			Assert.True(GameRun.Shown("PenButton"));
			int given = Enumerable.Range(0, 81).First(s => PlayerProgress.GetSolvedGridStatus(Cell(9, 8, s)) != 0);
			GameRun.Tap("square" + given);
			// Tapping a given square clears the selection to -1 and hides the pen.
			Assert.Equal(-1, Grid.comp.starthighlightedLetter);
			Assert.False(GameRun.Shown("PenButton"));
		}

		[Fact]
		public void SwitchingViewHidesAndShowsTheGridAndTheMap()
		{
			GameRun.Play();
			// viewMode is 0 in puzzle view and 1 on the map; Host.Run lets the switch play out
			// before the checks.
			Assert.Equal(0f, Grid.comp.viewMode);
			Assert.True(GameRun.Shown("square40") && GameRun.Shown("gridtouch"));
			Assert.False(FrontEnd.comp.puzzleMapIconSprites[0].gameObject.activeSelf);

			Grid.comp.SetMapMode();
			Host.Run(0.2f);
			Assert.Equal(1f, Grid.comp.viewMode);
			Assert.False(GameRun.Shown("square40"));
			Assert.True(GameRun.Shown("gridtouch"));
			Assert.True(FrontEnd.comp.puzzleMapIconSprites[0].gameObject.activeSelf);
			Assert.False(Grid.comp.tile[40].textsprite.gameObject.activeSelf);

			Grid.comp.SetPuzzleMode();
			Host.Run(0.2f);
			Assert.Equal(0f, Grid.comp.viewMode);
			Assert.True(GameRun.Shown("square40"));
			Assert.False(FrontEnd.comp.puzzleMapIconSprites[0].gameObject.activeSelf);
			Assert.True(Grid.comp.tile[40].textsprite.gameObject.activeSelf);
		}
	}
}
