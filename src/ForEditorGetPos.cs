/*
 * Editor helper that, from the component's context menu, appends C# assignment text giving each
 * referenced transform's local x and y, so the positions can be pasted into code. Each line goes
 * through writeToFile, which opens, appends to and closes the file on its own.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Globalization;

public class ForEditorGetPos : MonoBehaviour {

	public Transform Damage;
	public Transform leftSpeedTop;
	public Transform leftSpeedBottom;
	public Transform rightSpeedTop;
	public Transform rightSpeedBottom;
	public Transform tail;




	/// <summary>
	/// Writes seven pieces of text: a header naming the Damage sprite, then one assignment per
	/// transform. Invariant culture keeps a dot as the decimal separator, so a comma locale cannot
	/// break the float literals.
	/// </summary>
	[ContextMenu("Get Pos")]
	public void getPosition()
	{		
		writeToFile ("GetPosition " + Damage.gameObject.GetComponent<SpriteRenderer> ().sprite + "\n");
		writeToFile ("objSprDamage.gameObject.transform.localPosition = new Vector3(" + Damage.localPosition.x.ToString(CultureInfo.InvariantCulture) + "f," + Damage.localPosition.y.ToString(CultureInfo.InvariantCulture) + "f,zSpeedPos);\n");
		writeToFile ("objSprLeftSpeedTop.gameObject.transform.localPosition = new Vector3(" + leftSpeedTop.localPosition.x.ToString(CultureInfo.InvariantCulture) + "f," + leftSpeedTop.localPosition.y.ToString(CultureInfo.InvariantCulture) + "f,zSpeedPos);\n");
		writeToFile ("objSprLeftSpeedBottom.gameObject.transform.localPosition = new Vector3(" + leftSpeedBottom.localPosition.x.ToString(CultureInfo.InvariantCulture) + "f," + leftSpeedBottom.localPosition.y.ToString(CultureInfo.InvariantCulture) + "f,zSpeedPos);\n");
		writeToFile ("objSprRightSpeedTop.gameObject.transform.localPosition = new Vector3(" + rightSpeedTop.localPosition.x.ToString(CultureInfo.InvariantCulture) + "f," + rightSpeedTop.localPosition.y.ToString(CultureInfo.InvariantCulture) + "f,zSpeedPos);\n");
		writeToFile ("objSprRightSpeedBottom.gameObject.transform.localPosition = new Vector3(" + rightSpeedBottom.localPosition.x.ToString(CultureInfo.InvariantCulture) + "f," + rightSpeedBottom.localPosition.y.ToString(CultureInfo.InvariantCulture) + "f,zSpeedPos);\n");
		writeToFile ("objSprTail.gameObject.transform.localPosition = new Vector3(" + tail.localPosition.x.ToString(CultureInfo.InvariantCulture) + "f," + tail.localPosition.y.ToString(CultureInfo.InvariantCulture) + "f,zPos);\n\n");
	}

	/// <summary>
	/// The relative path resolves against the process's working directory. Append mode creates the
	/// file if it is missing and never overwrites it. The text is encoded with the system default
	/// encoding, and each call logs once.
	/// </summary>
	public void writeToFile(string text)
	{
		string path = "BotSpritePosition.txt"; 

		using (var stream = new FileStream (path, FileMode.Append)) {
			var data = Encoding.Default.GetBytes (text);
			stream.Write (data, 0, data.Length);
			Debug.Log ("Writed!");
		}
	}
}
