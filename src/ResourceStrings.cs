using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
public sealed class ResourceStrings
{
	private static System.Resources.ResourceManager resourceManager;

	private static CultureInfo resourceCulture;

	internal ResourceStrings()
	{
	}

	public static System.Resources.ResourceManager GetResourceManager()
	{
		if (resourceManager == null)
		{
			resourceManager = new System.Resources.ResourceManager(StringTable.cud(435766315), typeof(ResourceStrings).Assembly);
		}
		return resourceManager;
	}

	public static CultureInfo GetCulture()
	{
		return resourceCulture;
	}

	public static void SetCulture(System.Globalization.CultureInfo culture)
	{
		resourceCulture = culture;
	}

	public static Bitmap LoadImage004()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435766320), resourceCulture);
	}

	public static string LoadText005()
	{
		return GetResourceManager().GetString(StringTable.cud(435766333), resourceCulture);
	}

	public static string LoadText006()
	{
		return GetResourceManager().GetString(StringTable.cud(435766357), resourceCulture);
	}

	public static string LoadText007()
	{
		return GetResourceManager().GetString(StringTable.cud(435766380), resourceCulture);
	}

	public static string LoadText008()
	{
		return GetResourceManager().GetString(StringTable.cud(435766661), resourceCulture);
	}

	public static string LoadText009()
	{
		return GetResourceManager().GetString(StringTable.cud(435766682), resourceCulture);
	}

	public static string LoadText010()
	{
		return GetResourceManager().GetString(StringTable.cud(435766694), resourceCulture);
	}

	public static string LoadText011()
	{
		return GetResourceManager().GetString(StringTable.cud(435766704), resourceCulture);
	}

	public static string LoadText012()
	{
		return GetResourceManager().GetString(StringTable.cud(435766726), resourceCulture);
	}

	public static string LoadText013()
	{
		return GetResourceManager().GetString(StringTable.cud(435766749), resourceCulture);
	}

	public static string LoadText014()
	{
		return GetResourceManager().GetString(StringTable.cud(435766774), resourceCulture);
	}

	public static string LoadText015()
	{
		return GetResourceManager().GetString(StringTable.cud(435766543), resourceCulture);
	}

	public static string LoadText016()
	{
		return GetResourceManager().GetString(StringTable.cud(435766561), resourceCulture);
	}

	public static string LoadText017()
	{
		return GetResourceManager().GetString(StringTable.cud(435766585), resourceCulture);
	}

	public static string LoadText018()
	{
		return GetResourceManager().GetString(StringTable.cud(435766619), resourceCulture);
	}

	public static string LoadText019()
	{
		return GetResourceManager().GetString(StringTable.cud(435766639), resourceCulture);
	}

	public static string LoadText020()
	{
		return GetResourceManager().GetString(StringTable.cud(435766918), resourceCulture);
	}

	public static string LoadText021()
	{
		return GetResourceManager().GetString(StringTable.cud(435766936), resourceCulture);
	}

	public static string LoadText022()
	{
		return GetResourceManager().GetString(StringTable.cud(435766961), resourceCulture);
	}

	public static string LoadText023()
	{
		return GetResourceManager().GetString(StringTable.cud(435766980), resourceCulture);
	}

	public static string LoadText024()
	{
		return GetResourceManager().GetString(StringTable.cud(435767005), resourceCulture);
	}

	public static string LoadText025()
	{
		return GetResourceManager().GetString(StringTable.cud(435767037), resourceCulture);
	}

	public static Bitmap LoadImage026()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435766800), resourceCulture);
	}

	public static Bitmap LoadImage027()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435766818), resourceCulture);
	}

	public static Bitmap LoadImage028()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435766836), resourceCulture);
	}

	public static string LoadText029()
	{
		return GetResourceManager().GetString(StringTable.cud(435766848), resourceCulture);
	}

	public static Bitmap LoadImage030()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435766867), resourceCulture);
	}

	public static Bitmap LoadImage031()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435766872), resourceCulture);
	}

	public static string LoadText032()
	{
		return GetResourceManager().GetString(StringTable.cud(435766891), resourceCulture);
	}

	public static string LoadText033()
	{
		return GetResourceManager().GetString(StringTable.cud(435766905), resourceCulture);
	}

	public static string LoadText034()
	{
		return GetResourceManager().GetString(StringTable.cud(435767199), resourceCulture);
	}

	public static string LoadText035()
	{
		return GetResourceManager().GetString(StringTable.cud(435767225), resourceCulture);
	}

	public static string LoadText036()
	{
		return GetResourceManager().GetString(StringTable.cud(435767239), resourceCulture);
	}

	public static Bitmap LoadImage037()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435767250), resourceCulture);
	}

	public static Bitmap LoadImage038()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435767263), resourceCulture);
	}

	public static string LoadText039()
	{
		return GetResourceManager().GetString(StringTable.cud(435767272), resourceCulture);
	}

	public static string LoadText040()
	{
		return GetResourceManager().GetString(StringTable.cud(435767293), resourceCulture);
	}

	public static string LoadText041()
	{
		return GetResourceManager().GetString(StringTable.cud(435767070), resourceCulture);
	}

	public static string LoadText042()
	{
		return GetResourceManager().GetString(StringTable.cud(435767107), resourceCulture);
	}

	public static string LoadText043()
	{
		return GetResourceManager().GetString(StringTable.cud(435767138), resourceCulture);
	}

	public static string LoadText044()
	{
		return GetResourceManager().GetString(StringTable.cud(435767165), resourceCulture);
	}

	public static string LoadText045()
	{
		return GetResourceManager().GetString(StringTable.cud(435767449), resourceCulture);
	}

	public static string LoadText046()
	{
		return GetResourceManager().GetString(StringTable.cud(435767476), resourceCulture);
	}

	public static string LoadText047()
	{
		return GetResourceManager().GetString(StringTable.cud(435767511), resourceCulture);
	}

	public static string LoadText048()
	{
		return GetResourceManager().GetString(StringTable.cud(435767535), resourceCulture);
	}

	public static string LoadText049()
	{
		return GetResourceManager().GetString(StringTable.cud(435767545), resourceCulture);
	}

	public static string LoadText050()
	{
		return GetResourceManager().GetString(StringTable.cud(435767310), resourceCulture);
	}

	public static string LoadText051()
	{
		return GetResourceManager().GetString(StringTable.cud(435767335), resourceCulture);
	}

	public static string LoadText052()
	{
		return GetResourceManager().GetString(StringTable.cud(435767348), resourceCulture);
	}

	public static string LoadText053()
	{
		return GetResourceManager().GetString(StringTable.cud(435767369), resourceCulture);
	}

	public static string LoadText054()
	{
		return GetResourceManager().GetString(StringTable.cud(435767399), resourceCulture);
	}

	public static string LoadText055()
	{
		return GetResourceManager().GetString(StringTable.cud(435767415), resourceCulture);
	}

	public static string LoadText056()
	{
		return GetResourceManager().GetString(StringTable.cud(435767695), resourceCulture);
	}

	public static Bitmap LoadImage057()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435767714), resourceCulture);
	}

	public static string LoadText058()
	{
		return GetResourceManager().GetString(StringTable.cud(435767725), resourceCulture);
	}

	public static string LoadText059()
	{
		return GetResourceManager().GetString(StringTable.cud(435767743), resourceCulture);
	}

	public static string LoadText060()
	{
		return GetResourceManager().GetString(StringTable.cud(435767761), resourceCulture);
	}

	public static string LoadText061()
	{
		return GetResourceManager().GetString(StringTable.cud(435767789), resourceCulture);
	}

	public static string LoadText062()
	{
		return GetResourceManager().GetString(StringTable.cud(435767566), resourceCulture);
	}

	public static string LoadText063()
	{
		return GetResourceManager().GetString(StringTable.cud(435767590), resourceCulture);
	}

	public static string LoadText064()
	{
		return GetResourceManager().GetString(StringTable.cud(435767621), resourceCulture);
	}

	public static string LoadText065()
	{
		return GetResourceManager().GetString(StringTable.cud(435767653), resourceCulture);
	}

	public static string LoadText066()
	{
		return GetResourceManager().GetString(StringTable.cud(435767679), resourceCulture);
	}

	public static string LoadText067()
	{
		return GetResourceManager().GetString(StringTable.cud(435767964), resourceCulture);
	}

	public static string LoadText068()
	{
		return GetResourceManager().GetString(StringTable.cud(435767999), resourceCulture);
	}

	public static string LoadText069()
	{
		return GetResourceManager().GetString(StringTable.cud(435768025), resourceCulture);
	}

	public static string LoadText070()
	{
		return GetResourceManager().GetString(StringTable.cud(435768054), resourceCulture);
	}

	public static string LoadText071()
	{
		return GetResourceManager().GetString(StringTable.cud(435767823), resourceCulture);
	}

	public static string LoadText072()
	{
		return GetResourceManager().GetString(StringTable.cud(435767847), resourceCulture);
	}

	public static Bitmap LoadImage073()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435767870), resourceCulture);
	}

	public static Bitmap LoadImage074()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435767883), resourceCulture);
	}

	public static Icon LoadIcon075()
	{
		return (Icon)GetResourceManager().GetObject(StringTable.cud(435767895), resourceCulture);
	}

	public static Bitmap LoadImage076()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435767900), resourceCulture);
	}

	public static string LoadText077()
	{
		return GetResourceManager().GetString(StringTable.cud(435767919), resourceCulture);
	}

	public static string LoadText078()
	{
		return GetResourceManager().GetString(StringTable.cud(435767933), resourceCulture);
	}

	public static Bitmap LoadImage079()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768213), resourceCulture);
	}

	public static string LoadText080()
	{
		return GetResourceManager().GetString(StringTable.cud(435768226), resourceCulture);
	}

	public static string LoadText081()
	{
		return GetResourceManager().GetString(StringTable.cud(435768246), resourceCulture);
	}

	public static string LoadText082()
	{
		return GetResourceManager().GetString(StringTable.cud(435768256), resourceCulture);
	}

	public static string LoadText083()
	{
		return GetResourceManager().GetString(StringTable.cud(435768278), resourceCulture);
	}

	public static Bitmap LoadImage084()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768290), resourceCulture);
	}

	public static string LoadText085()
	{
		return GetResourceManager().GetString(StringTable.cud(435768300), resourceCulture);
	}

	public static string LoadText086()
	{
		return GetResourceManager().GetString(StringTable.cud(435768317), resourceCulture);
	}

	public static string LoadText087()
	{
		return GetResourceManager().GetString(StringTable.cud(435768086), resourceCulture);
	}

	public static string LoadText088()
	{
		return GetResourceManager().GetString(StringTable.cud(435768100), resourceCulture);
	}

	public static string LoadText089()
	{
		return GetResourceManager().GetString(StringTable.cud(435768122), resourceCulture);
	}

	public static Bitmap LoadImage090()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768142), resourceCulture);
	}

	public static string LoadText091()
	{
		return GetResourceManager().GetString(StringTable.cud(435768155), resourceCulture);
	}

	public static string LoadText092()
	{
		return GetResourceManager().GetString(StringTable.cud(435768177), resourceCulture);
	}

	public static string LoadText093()
	{
		return GetResourceManager().GetString(StringTable.cud(435768461), resourceCulture);
	}

	public static string LoadText094()
	{
		return GetResourceManager().GetString(StringTable.cud(435768490), resourceCulture);
	}

	public static string LoadText095()
	{
		return GetResourceManager().GetString(StringTable.cud(435768504), resourceCulture);
	}

	public static string LoadText096()
	{
		return GetResourceManager().GetString(StringTable.cud(435768535), resourceCulture);
	}

	public static string LoadText097()
	{
		return GetResourceManager().GetString(StringTable.cud(435768559), resourceCulture);
	}

	public static string LoadText098()
	{
		return GetResourceManager().GetString(StringTable.cud(435768574), resourceCulture);
	}

	public static string LoadText099()
	{
		return GetResourceManager().GetString(StringTable.cud(435768332), resourceCulture);
	}

	public static string LoadText100()
	{
		return GetResourceManager().GetString(StringTable.cud(435768353), resourceCulture);
	}

	public static Bitmap LoadImage101()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768382), resourceCulture);
	}

	public static string LoadText102()
	{
		return GetResourceManager().GetString(StringTable.cud(435768394), resourceCulture);
	}

	public static string LoadText103()
	{
		return GetResourceManager().GetString(StringTable.cud(435768408), resourceCulture);
	}

	public static string LoadText104()
	{
		return GetResourceManager().GetString(StringTable.cud(435768430), resourceCulture);
	}

	public static string LoadText105()
	{
		return GetResourceManager().GetString(StringTable.cud(435768711), resourceCulture);
	}

	public static string LoadText106()
	{
		return GetResourceManager().GetString(StringTable.cud(435768733), resourceCulture);
	}

	public static string LoadText107()
	{
		return GetResourceManager().GetString(StringTable.cud(435768757), resourceCulture);
	}

	public static string LoadText108()
	{
		return GetResourceManager().GetString(StringTable.cud(435768780), resourceCulture);
	}

	public static string LoadText109()
	{
		return GetResourceManager().GetString(StringTable.cud(435768806), resourceCulture);
	}

	public static string LoadText110()
	{
		return GetResourceManager().GetString(StringTable.cud(435768829), resourceCulture);
	}

	public static string LoadText111()
	{
		return GetResourceManager().GetString(StringTable.cud(435768598), resourceCulture);
	}

	public static string LoadText112()
	{
		return GetResourceManager().GetString(StringTable.cud(435768616), resourceCulture);
	}

	public static string LoadText113()
	{
		return GetResourceManager().GetString(StringTable.cud(435768629), resourceCulture);
	}

	public static string LoadText114()
	{
		return GetResourceManager().GetString(StringTable.cud(435768661), resourceCulture);
	}

	public static Bitmap LoadImage115()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768681), resourceCulture);
	}

	public static string LoadText116()
	{
		return GetResourceManager().GetString(StringTable.cud(435768697), resourceCulture);
	}

	public static string LoadText117()
	{
		return GetResourceManager().GetString(StringTable.cud(435768987), resourceCulture);
	}

	public static Bitmap LoadImage118()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769000), resourceCulture);
	}

	public static string LoadText119()
	{
		return GetResourceManager().GetString(StringTable.cud(435769013), resourceCulture);
	}

	public static string LoadText120()
	{
		return GetResourceManager().GetString(StringTable.cud(435769035), resourceCulture);
	}

	public static string LoadText121()
	{
		return GetResourceManager().GetString(StringTable.cud(435769057), resourceCulture);
	}

	public static Bitmap LoadImage122()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769085), resourceCulture);
	}

	public static string LoadText123()
	{
		return GetResourceManager().GetString(StringTable.cud(435768844), resourceCulture);
	}

	public static string LoadText124()
	{
		return GetResourceManager().GetString(StringTable.cud(435768870), resourceCulture);
	}

	public static Bitmap LoadImage125()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768889), resourceCulture);
	}

	public static Bitmap LoadImage126()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768902), resourceCulture);
	}

	public static string LoadText127()
	{
		return GetResourceManager().GetString(StringTable.cud(435768908), resourceCulture);
	}

	public static Bitmap LoadImage128()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768925), resourceCulture);
	}

	public static Bitmap LoadImage129()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435768945), resourceCulture);
	}

	public static Bitmap LoadImage130()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769219), resourceCulture);
	}

	public static string LoadText131()
	{
		return GetResourceManager().GetString(StringTable.cud(435769228), resourceCulture);
	}

	public static string LoadText132()
	{
		return GetResourceManager().GetString(StringTable.cud(435769248), resourceCulture);
	}

	public static string LoadText133()
	{
		return GetResourceManager().GetString(StringTable.cud(435769274), resourceCulture);
	}

	public static string LoadText134()
	{
		return GetResourceManager().GetString(StringTable.cud(435769302), resourceCulture);
	}

	public static string LoadText135()
	{
		return GetResourceManager().GetString(StringTable.cud(435769325), resourceCulture);
	}

	public static string LoadText136()
	{
		return GetResourceManager().GetString(StringTable.cud(435769099), resourceCulture);
	}

	public static string LoadText137()
	{
		return GetResourceManager().GetString(StringTable.cud(435769120), resourceCulture);
	}

	public static string LoadText138()
	{
		return GetResourceManager().GetString(StringTable.cud(435769145), resourceCulture);
	}

	public static Bitmap LoadImage139()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769168), resourceCulture);
	}

	public static string LoadText140()
	{
		return GetResourceManager().GetString(StringTable.cud(435769186), resourceCulture);
	}

	public static Bitmap LoadImage141()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769211), resourceCulture);
	}

	public static string LoadText142()
	{
		return GetResourceManager().GetString(StringTable.cud(435769477), resourceCulture);
	}

	public static string LoadText143()
	{
		return GetResourceManager().GetString(StringTable.cud(435769504), resourceCulture);
	}

	public static Bitmap LoadImage144()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769533), resourceCulture);
	}

	public static string LoadText145()
	{
		return GetResourceManager().GetString(StringTable.cud(435769544), resourceCulture);
	}

	public static string LoadText146()
	{
		return GetResourceManager().GetString(StringTable.cud(435769564), resourceCulture);
	}

	public static string LoadText147()
	{
		return GetResourceManager().GetString(StringTable.cud(435769584), resourceCulture);
	}

	public static string LoadText148()
	{
		return GetResourceManager().GetString(StringTable.cud(435769350), resourceCulture);
	}

	public static string LoadText149()
	{
		return GetResourceManager().GetString(StringTable.cud(435769371), resourceCulture);
	}

	public static string LoadText150()
	{
		return GetResourceManager().GetString(StringTable.cud(435769392), resourceCulture);
	}

	public static Bitmap LoadImage151()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769416), resourceCulture);
	}

	public static string LoadText152()
	{
		return GetResourceManager().GetString(StringTable.cud(435769428), resourceCulture);
	}

	public static string LoadText153()
	{
		return GetResourceManager().GetString(StringTable.cud(435769452), resourceCulture);
	}

	public static Bitmap LoadImage154()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769739), resourceCulture);
	}

	public static string LoadText155()
	{
		return GetResourceManager().GetString(StringTable.cud(435769748), resourceCulture);
	}

	public static Bitmap LoadImage156()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769770), resourceCulture);
	}

	public static string LoadText157()
	{
		return GetResourceManager().GetString(StringTable.cud(435769781), resourceCulture);
	}

	public static string LoadText158()
	{
		return GetResourceManager().GetString(StringTable.cud(435769806), resourceCulture);
	}

	public static string LoadText159()
	{
		return GetResourceManager().GetString(StringTable.cud(435769830), resourceCulture);
	}

	public static string LoadText160()
	{
		return GetResourceManager().GetString(StringTable.cud(435769847), resourceCulture);
	}

	public static Bitmap LoadImage161()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769613), resourceCulture);
	}

	public static Bitmap LoadImage162()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435769628), resourceCulture);
	}

	public static string LoadText163()
	{
		return GetResourceManager().GetString(StringTable.cud(435769650), resourceCulture);
	}

	public static string LoadText164()
	{
		return GetResourceManager().GetString(StringTable.cud(435769678), resourceCulture);
	}

	public static string LoadText165()
	{
		return GetResourceManager().GetString(StringTable.cud(435769697), resourceCulture);
	}

	public static string LoadText166()
	{
		return GetResourceManager().GetString(StringTable.cud(435769990), resourceCulture);
	}

	public static string LoadText167()
	{
		return GetResourceManager().GetString(StringTable.cud(435770008), resourceCulture);
	}

	public static string LoadText168()
	{
		return GetResourceManager().GetString(StringTable.cud(435770030), resourceCulture);
	}

	public static string LoadText169()
	{
		return GetResourceManager().GetString(StringTable.cud(435770051), resourceCulture);
	}

	public static string LoadText170()
	{
		return GetResourceManager().GetString(StringTable.cud(435770078), resourceCulture);
	}

	public static string LoadText171()
	{
		return GetResourceManager().GetString(StringTable.cud(435770110), resourceCulture);
	}

	public static string LoadText172()
	{
		return GetResourceManager().GetString(StringTable.cud(435769878), resourceCulture);
	}

	public static string LoadText173()
	{
		return GetResourceManager().GetString(StringTable.cud(435769890), resourceCulture);
	}

	public static string LoadText174()
	{
		return GetResourceManager().GetString(StringTable.cud(435769904), resourceCulture);
	}

	public static string LoadText175()
	{
		return GetResourceManager().GetString(StringTable.cud(435769933), resourceCulture);
	}

	public static string LoadText176()
	{
		return GetResourceManager().GetString(StringTable.cud(435769958), resourceCulture);
	}

	public static string LoadText177()
	{
		return GetResourceManager().GetString(StringTable.cud(435769977), resourceCulture);
	}

	public static Bitmap LoadImage178()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435770263), resourceCulture);
	}

	public static string LoadText179()
	{
		return GetResourceManager().GetString(StringTable.cud(435770273), resourceCulture);
	}

	public static string LoadText180()
	{
		return GetResourceManager().GetString(StringTable.cud(435770291), resourceCulture);
	}

	public static string LoadText181()
	{
		return GetResourceManager().GetString(StringTable.cud(435770311), resourceCulture);
	}

	public static Bitmap LoadImage182()
	{
		return (Bitmap)GetResourceManager().GetObject(StringTable.cud(435770342), resourceCulture);
	}

	public static string LoadText183()
	{
		return GetResourceManager().GetString(StringTable.cud(435770355), resourceCulture);
	}

	public static string LoadText184()
	{
		return GetResourceManager().GetString(StringTable.cud(435770114), resourceCulture);
	}
}
