/// <summary>
/// Yes/no questions of the ending quiz and the look-back text, one table per chapter. Questions are
/// numbered 1 to 3; an answer of true means yes.
/// </summary>
public class ConfirmQuesList {
	//Wa11
	public string[] confirmQues11 = {"友達の写真を本人に聞かずにネットに載せてもいい？",
	                                 "炎上している人を一緒に責めれば、正義の味方になれる？",
	                                 "一度ネットに載せた写真は、消しても誰かに残っているかもしれない？"};
	public bool[] confirmAns11 = {false,false,true};
	public string feedBack11 = "写真を載せる前に、写っている人の気持ちを考えよう。炎上に加わる書き込みも、誰かを深く傷つけるよ。";

	public string[] confirmQues12 = {"みんなが言っているうわさは、本当だと信じていい？",
	                                 "名前を出さない書き込みなら、誰が書いたか分からない？",
	                                 "うわさを広めるのをやめれば、傷つく人を減らせる？"};
	public bool[] confirmAns12 = {false,false,true};
	public string feedBack12 = "うわさは確かめてから信じよう。匿名の書き込みでも、書いた人は突き止められるし、言葉の責任は消えないよ。";

	public string[] confirmQues21 = {"ネットで知り合った人に、一人で会いに行ってもいい？",
	                                 "プロフィールの写真や年齢は、いつも本当のこと？",
	                                 "会おうと誘われたら、家の人に相談するべき？"};
	public bool[] confirmAns21 = {false,false,true};
	public string feedBack21 = "ネットの相手は、名乗っている通りの人とは限らないよ。会う前に必ず家の人や先生に相談しよう。";

	public string[] confirmQues22 = {"仲の良い相手なら、裸の写真を送ってもいい？",
	                                 "「写真をばらす」とおどされたら、一人でがまんするべき？",
	                                 "送った写真は、相手の手でいつでも広められてしまう？"};
	public bool[] confirmAns22 = {false,false,true};
	public string feedBack22 = "見られて困る写真は、誰にも送らないで。おどされたら一人で悩まず、大人や警察に相談しよう。";

	public string[] confirmQues31 = {"夜中までスマホを手放せないのは、普通のこと？",
	                                 "返事がすぐ来ないと不安になるのは、ネットに頼りすぎのサイン？",
	                                 "使う時間を自分で決めると、ネットと上手に付き合える？"};
	public bool[] confirmAns31 = {false,true,true};
	public string feedBack31 = "ネットに頼りすぎると、眠りや毎日の暮らしがくずれていくよ。使う時間を決めて、顔を合わせる時間も大切にしよう。";

	/// <summary>
	/// The chapter's question, quesNo 1 to 3. An unknown chapter gives the placeholder text.
	/// </summary>
	public string GetQues(int waNo,int quesNo){
		switch(waNo){
		case 11:
			return confirmQues11[quesNo - 1];
		case 12:
			return confirmQues12[quesNo - 1];
		case 21:
			return confirmQues21[quesNo - 1];
		case 22:
			return confirmQues22[quesNo - 1];
		case 31:
			return confirmQues31[quesNo - 1];
		default:
			break;
		}
		return "no string";
	}

	/// <summary>
	/// The right answer of the question, true for yes. An unknown chapter gives false.
	/// </summary>
	public bool GetAns(int waNo,int quesNo){
		switch(waNo){
		case 11:
			return confirmAns11[quesNo - 1];
		case 12:
			return confirmAns12[quesNo - 1];
		case 21:
			return confirmAns21[quesNo - 1];
		case 22:
			return confirmAns22[quesNo - 1];
		case 31:
			return confirmAns31[quesNo - 1];
		default:
			break;
		}
		return false;
	}

	public string GetFeedBack(int waNo){
		switch(waNo){
		case 11:
			return feedBack11;
		case 12:
			return feedBack12;
		case 21:
			return feedBack21;
		case 22:
			return feedBack22;
		case 31:
			return feedBack31;
		default:
			break;
		}
		return "no string";
	}
}
