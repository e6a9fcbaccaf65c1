/*
 * Holds the current user's lesson session state through one lazily created instance. The selected
 * lesson and question option are static fields, while the screen language and congratulations
 * message live on the instance.
 */
using System;
using Interfaces;
using RALRIVEL.Models.Core;

namespace RALRIVEL.Extensions
{
    public class CurrentRALRIVELUserSingleton
    {
        private static CurrentRALRIVELUserSingleton instance;

        public static LessonModel SelectedLesson;
        public String SelectedScreenLanguage;
        public static QuestionOptionModel SelectedQuestionOptionModel;
        public String SlideCongratulationsMessage;

        private CurrentRALRIVELUserSingleton()
        {

        }

        public static CurrentRALRIVELUserSingleton Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CurrentRALRIVELUserSingleton();
                }
                return instance;
            }
        }

    }
}
