using System.Collections.Generic;

/// <summary>
/// The texts that the scenes show, by number, in the language SplashController.langIndex: 0 English,
/// 1 Turkish.
/// </summary>
public class TextUtil
{
	public static TextUtil instance = new TextUtil();

	Dictionary<int, string>[] languages = {
		new Dictionary<int, string> {
			{ 0, "Start" },
			{ 1, "Loading..." },
			{ 2, "Garage" },
			{ 3, "Stages" },
			{ 4, "Select Bus" },
			{ 5, "Play" },
			{ 24, "Page " }
		},
		new Dictionary<int, string> {
			{ 0, "Başla" },
			{ 1, "Yükleniyor..." },
			{ 2, "Garaj" },
			{ 3, "Bölümler" },
			{ 4, "Otobüs Seç" },
			{ 5, "Oyna" },
			{ 24, "Sayfa " }
		}
	};

	public string get (int index)
	{
		return languages [SplashController.langIndex] [index];
	}
}
