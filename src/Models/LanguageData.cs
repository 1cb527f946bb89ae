/*
 * Plain data record for one language, whose id and code the options screen uses.
 */
namespace OBTARO.Facemania.Models
{
    public class LanguageData
    {
        public int id {get; set;}
        public int enabled {get; set;}
        public int position {get; set;}
        public string title {get; set;}
        public string nativeTitle {get; set;}
        public string code {get; set;}
    }
}
