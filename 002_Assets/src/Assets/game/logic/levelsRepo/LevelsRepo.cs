/*
 * Navigates the ordered chapter list of a LevelsRepoDef and the levels inside each chapter.
 * Chapters and levels are located with Array.IndexOf, so lookups match arguments against the
 * definitions the repo holds, using their equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.model.levels;

namespace Assets.game.logic.levelsRepo {
	public class LevelsRepo {
		readonly LevelsRepoDef m_def;

		public LevelsRepo(LevelsRepoDef def) { m_def = def; }

		public ChapterDef[] GetChapters() { return m_def.chapters; }

		public IEnumerable<ChapterDef> GetPrevChapters(ChapterDef chapterDef) {
			var index = Array.IndexOf(m_def.chapters, chapterDef);
			// A first chapter or an unknown chapter gives an empty result. A chapter at index 2
			// yields the first two chapters.
			return index <= 0 ? new ChapterDef[0] : m_def.chapters.Take(index);
		}

		public ChapterDef GetPrevChapter(ChapterDef chapterDef) {
			var index = Array.IndexOf(m_def.chapters, chapterDef);
			// Null for the first chapter or for a chapter not in the list.
			return index <= 0 ? null : m_def.chapters[index - 1];
		}

		public ChapterDef GetNextChapter(ChapterDef chapterDef) {
			var index = Array.IndexOf(m_def.chapters, chapterDef);
			return index >= m_def.chapters.Length - 1 ? null : m_def.chapters[index + 1];
		}

		public ChapterDef GetChapter(LevelDef levelDef) {
			for (var i = 0; i < m_def.chapters.Length; i++) {
				var chapter = m_def.chapters[i];

				var levelIndex = Array.IndexOf(chapter.levels, levelDef);

				if (levelIndex > -1) return chapter;
			}

			// Null when the level belongs to no chapter.
			return null;
		}

		public LevelDef GetNextLevelInChapter(LevelDef levelDef) {
			var chapterIndex = 0;

			while (chapterIndex < m_def.chapters.Length) {
				var chapter = m_def.chapters[chapterIndex];

				var index = Array.IndexOf(chapter.levels, levelDef);

				if (index == -1) {
					chapterIndex++;
					continue;
				}

				// Null for a chapter's last level; the search does not continue into the next
				// chapter.
				return (index == chapter.levels.Length - 1) ? null : chapter.levels[index + 1];
			}

			return null;
		}
	}
}
