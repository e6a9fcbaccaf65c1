/*
 * Holds the current user's selections: one lazily created instance stores screen language and
 * congratulations message, while the selected lesson and question option are static, shared
 * without going through the instance.
 */
using DraviRia.Extensions;
using RALRIVEL.Models.Core;
namespace RALRIVEL.Extensions
{
    public class CurrentRALRIVELUserSingleton
    {
        private static CurrentRALRIVELUserSingleton instance;
        public static LessonModel SelectedLesson;
        public string SelectedScreenLanguage;
        public static QuestionOptionModel SelectedQuestionOptionModel;
        public string SlideCongratulationsMessage;
        /// <summary>
        /// Private, so the Instance property is the only way to get an object.
        /// </summary>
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
