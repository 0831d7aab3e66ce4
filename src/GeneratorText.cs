/// <summary>
/// Builds a quest line from a hero, a random promo phrase and the quoted subject with an English
/// article. The first overload asks Translate whether an article is needed. The second adds one
/// only for language 0 and passes the language to Texts.Get.
/// </summary>
public class GeneratorText {

	public static string GetText(int faceNo,string subject_name)
	{
		int promoNo = RND.Range(0,Texts.PROMO.Length-1);
		
		string article = string.Empty;
		
		if(subject_name.Length>0)
		{
			if(Translate.IsNeedArticle())
			{
				string first_letter = subject_name.Substring(0,1).ToLower();
				// The article follows the first letter of the untranslated key, with vowels and y
				// taking an; e.g. apple gives "an apple".
				if(first_letter=="a"||first_letter=="e"||first_letter=="i"||first_letter=="o"||first_letter=="u"||first_letter=="y")
				{
					article = "an ";
				}
				else
				{
					article = "a ";
				}
			}
		}
		
		string face = Texts.Get(Texts.HEROES[faceNo]).Trim();
		string adv = Texts.Get(Texts.PROMO[promoNo]).Trim();
		string subject = Texts.Get(subject_name).Trim();
		string text = face + " " + adv + " \"" + article + subject +"\"" ;
		return text;
	}
	public static string GetText(int faceNo,string subject_name,int language)
	{
		int promoNo = RND.Range(0,Texts.PROMO.Length-1);
		
		string article = string.Empty;
		
		if(subject_name.Length>0)
		{
			if(language==0)
			{
				string first_letter = subject_name.Substring(0,1).ToLower();
				if(first_letter=="a"||first_letter=="e"||first_letter=="i"||first_letter=="o"||first_letter=="u"||first_letter=="y")
				{
					article = "an ";
				}
				else
				{
					article = "a ";
				}
			}
		}
		
		string face = Texts.Get(Texts.HEROES[faceNo],language).Trim();
		string adv = Texts.Get(Texts.PROMO[promoNo],language).Trim();
		// This overload lowercases the key before lookup, and an empty subject_name never gets an
		// article.
		string subject = Texts.Get(subject_name.ToLower(),language).Trim();
		string text = face + " " + adv + " \"" + article + subject +"\"" ;
		return text;
	}
}
