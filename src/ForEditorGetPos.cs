using UnityEngine;
using System.IO;
using System.Text;

public class ForEditorGetPos : MonoBehaviour {

	public Transform Damage;
	public Transform leftSpeedTop;
	public Transform leftSpeedBottom;
	public Transform rightSpeedTop;
	public Transform rightSpeedBottom;
	public Transform tail;




	[ContextMenu("Get Pos")]
	public void getPosition()
	{		
		writeToFile ("GetPosition " + Damage.gameObject.GetComponent<SpriteRenderer> ().sprite + "\n");
		writeToFile ("objSprDamage.gameObject.transform.localPosition = new Vector3(" + Damage.localPosition.x + "f," + Damage.localPosition.y + "f,zSpeedPos);\n");
		writeToFile ("objSprLeftSpeedTop.gameObject.transform.localPosition = new Vector3(" + leftSpeedTop.localPosition.x + "f," + leftSpeedTop.localPosition.y + "f,zSpeedPos);\n");
		writeToFile ("objSprLeftSpeedBottom.gameObject.transform.localPosition = new Vector3(" + leftSpeedBottom.localPosition.x + "f," + leftSpeedBottom.localPosition.y + "f,zSpeedPos);\n");
		writeToFile ("objSprRightSpeedTop.gameObject.transform.localPosition = new Vector3(" + rightSpeedTop.localPosition.x + "f," + rightSpeedTop.localPosition.y + "f,zSpeedPos);\n");
		writeToFile ("objSprRightSpeedBottom.gameObject.transform.localPosition = new Vector3(" + rightSpeedBottom.localPosition.x + "f," + rightSpeedBottom.localPosition.y + "f,zSpeedPos);\n");
		writeToFile ("objSprTail.gameObject.transform.localPosition = new Vector3(" + tail.localPosition.x + "f," + tail.localPosition.y + "f,zPos);\n\n");
	}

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
