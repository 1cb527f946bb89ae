/*
 * Represents one row of the Levels table and builds the text shown for a level by combining
 * database lookups with localisation keys. Question and title texts come from the Questions and
 * Titles tables, whose title column is turned into a key such as QUESTION_FIRST_NAME. Answer and
 * title values are keyed by level id instead, e.g. LEVEL_12_LAST_NAME. Each getter runs its own
 * query through the database singleton, so nothing is cached between calls. Lookups on the Levels
 * page fall back to English when the current language lacks the key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Tortavel;
using SimpleSQL;
using Tortavel.Localisation;
using Tortavel.Utils;
using Tortavel.Utils.Database;

namespace OBTARO.Facemania.Models
{
	public class LevelData
	{
        public LevelData()
        {
        }

        /// <summary>
        /// Used both as the primary key and as the number inside every per-level localisation key.
        /// </summary>
        public int id { get; set; }
        public int enabled { get; set; }
        public int difficulty { get; set; }
        public string image { get; set; }
        /// <summary>
        /// Looked up in the Titles table by GetTitleInfo and GetTitle.
        /// </summary>
        public int titleId { get; set; }
        /// <summary>
        /// Looked up in the Questions table by GetQuestion and GetAnswer; the matching row's title
        /// decides which name key is the answer.
        /// </summary>
        public int singlePlayerQuestionId { get; set; }
        public int categoryId { get; set; }
        /// <summary>
        /// Only the value 1 enables the fun fact, and likewise for useWikipedia; any other value
        /// makes the getter return null.
        /// </summary>
        public int useFunFact { get; set; }
        public int useWikipedia { get; set; }
        /// <summary>
        /// Sort key used by GameModel when ordering the enabled levels.
        /// </summary>
        public int position { get; set; }

        /// <summary>
        /// Builds the per-level key prefix from the id, e.g. id 12 gives LEVEL_12; every per-level
        /// key appends a suffix to it.
        /// </summary>
        private string GetLevelLocalisationId()
        {
            string localisationId = "LEVEL_";
            localisationId		+= id.ToString();
            localisationId		 = localisationId.Trim();
            localisationId		 = localisationId.Replace(" ", "_");
            localisationId		 = localisationId.ToUpper();

            return localisationId;
        }

        public string GetQuestion()
        {
            SimpleSQLManager databaseManager = SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager();
            if(databaseManager != null)
            {
                // Localises the question row's title as a key: a title of First name becomes
                // QUESTION_FIRST_NAME on the Questions page.
                List<Question> allQuestions = databaseManager.Query<Question>("SELECT * FROM Questions WHERE id = ?;", singlePlayerQuestionId);
                if(allQuestions.Count > 0)
                {
                    return LocaliseQuestion ("QUESTION_" + allQuestions[0].title.ToUpper ().Replace (" ", "_"));
                }
            }

            // When the manager or the row is missing, the literal key Question is looked up on the
            // Questions page instead of returning empty.
            return LocaliseQuestion("Question");
        }

        /// <summary>
        /// Maps the question's title onto the matching per-level name key and localises it on the
        /// Levels page, e.g. Last name for level 12 looks up LEVEL_12_LAST_NAME. Titles are matched
        /// exactly and case-sensitively; any other title, a missing row or a missing manager leaves
        /// the result empty.
        /// </summary>
        public string GetAnswer()
        {
            SimpleSQLManager databaseManager = SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager();
            string answer = string.Empty;
            if(databaseManager != null)
            {
                List<Question> allQuestions = databaseManager.Query<Question>("SELECT * FROM Questions WHERE id = ?;", singlePlayerQuestionId);
                if(allQuestions.Count > 0)
                {
                    if(allQuestions[0].title == "First name")
                    {
                        answer = GetLevelLocalisationId() + "_FIRST_NAME";
                        answer = LocaliseTitle(answer);
                    }
                    else if(allQuestions[0].title == "Last name")
                    {
                        answer = GetLevelLocalisationId() + "_LAST_NAME";
                        answer = LocaliseTitle(answer);
                    }
                    else if(allQuestions[0].title == "Middle name")
                    {
                        answer = GetLevelLocalisationId() + "_MIDDLE_NAME";
                        answer = LocaliseTitle(answer);
                    }
                    else if(allQuestions[0].title == "Stage name")
                    {
                        answer = GetLevelLocalisationId() + "_STAGE_NAME";
                        answer = LocaliseTitle(answer);
                    }
                    else if(allQuestions[0].title == "Band name")
                    {
                        answer = GetLevelLocalisationId() + "_BAND_NAME";
                        answer = LocaliseTitle(answer);
                    }
                    else if(allQuestions[0].title == "Full name")
                    {
                        // Full name has no key of its own: it joins the localised first and last
                        // names with one space.
                        string firstNameId = GetLevelLocalisationId() + "_FIRST_NAME";
                        string lastNameId = GetLevelLocalisationId() + "_LAST_NAME";
                        answer = LocaliseTitle(firstNameId) + " " + LocaliseTitle(lastNameId);
                    }
                }
            }

            return answer;
        }

        /// <summary>
        /// Unlike GetTitle, this localises the title row's own text on the Questions page, e.g.
        /// First name gives TITLE_FIRST_NAME, and returns empty when nothing is found.
        /// </summary>
        public string GetTitleInfo()
        {
            SimpleSQLManager databaseManager = SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager();
            if(databaseManager != null)
            {
                List<Title> titles = databaseManager.Query<Title>("SELECT * FROM Titles WHERE id = ?;", titleId);
                if(titles.Count > 0)
                {
                    return LocaliseQuestion ("TITLE_" + titles[0].title.ToUpper ().Replace (" ", "_"));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same mapping as GetAnswer, but driven by titleId and the Titles table, so the shown
        /// title and the answer can resolve to different name keys of the same level.
        /// </summary>
        public string GetTitle()
        {
            string title = string.Empty;

            SimpleSQLManager databaseManager = SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager();
            if(databaseManager != null)
            {
                List<Title> titles = databaseManager.Query<Title>("SELECT * FROM Titles WHERE id = ?;", titleId);
                if(titles.Count > 0)
                {
                    if(titles[0].title == "First name")
                    {
                        title = GetLevelLocalisationId() + "_FIRST_NAME";
                        title = LocaliseTitle(title);
                    }
                    else if(titles[0].title == "Last name")
                    {
                        title = GetLevelLocalisationId() + "_LAST_NAME";
                        title = LocaliseTitle(title);
                    }
                    else if(titles[0].title == "Middle name")
                    {
                        title = GetLevelLocalisationId() + "_MIDDLE_NAME";
                        title = LocaliseTitle(title);
                    }
                    else if(titles[0].title == "Stage name")
                    {
                        title = GetLevelLocalisationId() + "_STAGE_NAME";
                        title = LocaliseTitle(title);
                    }
                    else if(titles[0].title == "Band name")
                    {
                        title = GetLevelLocalisationId() + "_BAND_NAME";
                        title = LocaliseTitle(title);
                    }
                    else if(titles[0].title == "Full name")
                    {
                        string firstNameId = GetLevelLocalisationId() + "_FIRST_NAME";
                        string lastNameId = GetLevelLocalisationId() + "_LAST_NAME";
                        title = LocaliseTitle(firstNameId) + " " + LocaliseTitle(lastNameId);
                    }
                }
            }

            return title;
        }

        /// <summary>
        /// Returns null rather than empty when the flag is off, so callers can tell a disabled fun
        /// fact from an empty translation.
        /// </summary>
        public string GetFunFact()
        {
            if(useFunFact == 1) 
            {
                return LocaliseTitle(GetLevelLocalisationId() + "_FUN_FACT");
            }
            else 
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the level's WIKIPEDIA_LINK key on the Levels page with the same English
        /// fallback when useWikipedia is 1; otherwise null.
        /// </summary>
        public string GetWikipediaLink()
        {
            if(useWikipedia == 1) 
            {
                return LocaliseTitle(GetLevelLocalisationId() + "_WIKIPEDIA_LINK");
            } 
            else 
            {
                return null;
            }
        }

        /// <summary>
        /// Question and title texts live on the Questions page and, unlike LocaliseTitle, get no
        /// English fallback.
        /// </summary>
        private string LocaliseQuestion(string question)
        {
            return SimpleSingleton<LocalizationManager>.Instance.Get(question, LocalizationPages.Questions);
        }

        /// <summary>
        /// Asks for the current language first; if the returned text contains the marker MISSING
        /// LOCALISATION, it asks again with English forced.
        /// </summary>
        private string LocaliseTitle(string stringToLocalise)
        {
            string result = SimpleSingleton<LocalizationManager>.Instance.Get(stringToLocalise, LocalizationPages.Levels);
            if(result.Contains("MISSING LOCALISATION"))
            {
                result = SimpleSingleton<LocalizationManager>.Instance.Get(stringToLocalise, LocalizationPages.Levels, LanguageCode.EN);
            }

            return result;
        }
	}
}
