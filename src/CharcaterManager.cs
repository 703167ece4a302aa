/*
 * Loads character sprites from Resources into the UI2DSprite children of the heroine object and of
 * the CH_BOY array. Setting_Look_Table reads the look XML once and fills the shared
 * Scene_Base.mDicLook_Table, which maps look ids to image names. The Set methods read that table
 * whenever they get a non-empty look_id, so it must be filled before such a call. Without a
 * look_id, body images come from the equipped item names that UserInfoManager stores. The CH_BOY
 * index picks the folder scheme: 0–3 use b1–b4, indices above 3 use g folders, and 7–16 map to
 * fixed Etc images.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharcaterManager : MonoBehaviour
{
	public GameObject Body;
	public GameObject Face;
	public GameObject Hair_Back;

	public GameObject CH_HROE;

	public GameObject[] CH_BOY;

	/// <summary>
	/// Stays null until the first Setting_Look_Table call on this instance. The dictionary it fills
	/// is static, so each new manager instance rebuilds the shared table.
	/// </summary>
	List<xmlItemData> mListLook_Table;

	public void Setting_Look_Table()
	{
		if (mListLook_Table == null)
		{
			mListLook_Table = new List<xmlItemData>();
			mListLook_Table = XmlParser.Read<xmlItemData>("Data/Xml/CH_LOOK_INFO/xmlChLookInfo");


			Scene_Base.mDicLook_Table = new Dictionary<string, string>();

			for (int i = 0; i < mListLook_Table.Count; i++)
			{
				// Rows with an empty image are left out, so their ids are not keys and a later
				// lookup on them throws KeyNotFoundException. Two rows with the same trimmed id
				// make Add throw ArgumentException.
				if (!mListLook_Table[i].look_look_img.Equals(string.Empty))
				{
					Scene_Base.mDicLook_Table.Add(mListLook_Table[i].look_id.Trim(), mListLook_Table[i].look_look_img.Trim());
				}
			}

			Debug.Log("id : " + Scene_Base.mDicLook_Table["15003"]);
		}

	}

	/// <summary>
	/// 캐릭터 세팅
	/// </summary>
	public void SetHeroChracterUI(int face_index, string look_id = "")
	{
		// The hero object must have children named Body, BackHair and Face; otherwise Find returns
		// null and GetComponent throws.
		UI2DSprite body = CH_HROE.transform.Find("Body").GetComponent<UI2DSprite>();
		UI2DSprite back_hair = CH_HROE.transform.Find("BackHair").GetComponent<UI2DSprite>();
		UI2DSprite face = CH_HROE.transform.Find("Face").GetComponent<UI2DSprite>();

        if (!look_id.Equals(string.Empty))
        {
			// Keys were trimmed when stored but look_id is used as given, so a padded id will not
			// match.
			string look_img = Scene_Base.mDicLook_Table[look_id];

			// For example, an image name "x" resolves to "Images/Character/Ch/g1/x".
			// Resources.Load returns null if no sprite is there.
			body.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/g1/{0}", look_img));
        }
        else
        {
			body.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/g1/{0}", UserInfoManager.instance().getSaveEquipItem_Hero()));
        }


        // Resizes the widget to the new sprite's pixel size, so it has to run after the
        // assignment.
        body.MakePixelPerfect();

		// For example, face_index 2 loads "Images/Character/Ch/g1/g1_face2".
		face.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/g1/g1_face{0}", face_index));
		face.MakePixelPerfect();


		// In Scene_Ingame with a look_id, back hair shows only for look "11001". In every other
		// case it follows whether the saved hero item is "item_girl1_1". Outside Scene_Ingame the
		// look_id changes the body but not the back hair.
		if (BCSceneManager.Instance.CurrentSceneName().Equals("Scene_Ingame"))
		{
			if (look_id.Equals(string.Empty))
			{
				if (UserInfoManager.instance().getSaveEquipItem_Hero().Equals("item_girl1_1"))
				{
					back_hair.gameObject.SetActive(true);
				}
				else
				{
					back_hair.gameObject.SetActive(false);
				}
			}
			else 
			{
                if (look_id.Equals("11001"))
                {
                    back_hair.gameObject.SetActive(true);
                }
                else
                {
                    back_hair.gameObject.SetActive(false);
                }
			}
		}
		else 
		{
			if (UserInfoManager.instance().getSaveEquipItem_Hero().Equals("item_girl1_1"))
            {
                back_hair.gameObject.SetActive(true);
            }
            else
            {
                back_hair.gameObject.SetActive(false);
            }

		}
	}

	public void SetHeroFace(int face_index)
	{
		UI2DSprite face = CH_HROE.transform.Find("Face").GetComponent<UI2DSprite>();
		face.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/g1/g1_face{0}", face_index));
		// A missing sprite is only logged; MakePixelPerfect still runs.
		if (face.sprite2D == null)
		{
			UnityEngine.Debug.LogError("face.sprite2D : " + face.sprite2D);
			UnityEngine.Debug.LogError(string.Format("SetHeroFace : Images/Character/Ch/g1/g1_face{0}", face_index));
		}
		face.MakePixelPerfect();
	}

	/// <summary>
	/// 캐릭터 세팅
	/// </summary>
	public void SetBoyChracterUI(int boy_index, int face_index, string look_id = "")
	{
		// Indices above 3 ignore look_id and use fixed g-folder images. For example, boy_index 5
		// and face 2 give "g5/g5_body1" and "g5/g5_face2".
		if (boy_index > 3)
		{

			UI2DSprite body = CH_BOY[boy_index].transform.Find("Body").GetComponent<UI2DSprite>();
			UI2DSprite face = CH_BOY[boy_index].transform.Find("Face").GetComponent<UI2DSprite>();

			body.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/g{0}/g{0}_body1", boy_index));
			body.MakePixelPerfect();

			face.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/g{0}/g{1}_face{2}", boy_index, boy_index, face_index));
			face.MakePixelPerfect();
		}
		else if (boy_index < 4)
		{
			// Here folders are one-based. For example, boy_index 0 reads "b1/..." and the equipped
			// item saved for character 0.
			UI2DSprite body = CH_BOY[boy_index].transform.Find("Body").GetComponent<UI2DSprite>();
			UI2DSprite face = CH_BOY[boy_index].transform.Find("Face").GetComponent<UI2DSprite>();

            if (!look_id.Equals(string.Empty))
            {
                string look_img = Scene_Base.mDicLook_Table[look_id];

                body.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/b{0}/{1}", (boy_index + 1), look_img));
            }
            else
            {
                body.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/b{0}/{1}", (boy_index + 1), UserInfoManager.instance().getSaveEquipItem_BOY(boy_index)));
            }

			body.MakePixelPerfect();

			face.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/b{0}/b{1}_face{2}", (boy_index + 1), (boy_index + 1), face_index));

			Debug.LogError("11111   boy_index : " + boy_index + "/ face_index : " + face_index);
			face.MakePixelPerfect();
		}
	}

	public void SetBoyFace(int boy_index, int face_index)
	{
		UI2DSprite face = CH_BOY[boy_index].transform.Find("Face").GetComponent<UI2DSprite>();

		// Only 0–3, 5 and 6 load a face. Any other index keeps the sprite the face already had.
		if (boy_index == 5 || boy_index == 6)
		{
			face.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/g{0}/g{1}_face{2}", boy_index, boy_index, face_index));
		}
		else if (boy_index == 0 || boy_index == 1 || boy_index == 2 || boy_index == 3)
		{
			face.sprite2D = Resources.Load<Sprite>(string.Format("Images/Character/Ch/b{0}/b{1}_face{2}", (boy_index + 1), (boy_index + 1), face_index));
		}

		if (face.sprite2D == null)
		{
			UnityEngine.Debug.LogError(string.Format("SetBoyFace : Images/Character/Ch/b{0}/b{1}_face{2}", (boy_index + 1), (boy_index + 1), face_index));
		}
		Debug.LogError("2222 boy_index : " + boy_index + "/ face_index : " + face_index);
		face.MakePixelPerfect();
	}

	public void SetEtcChracterUI(int boy_index)
	{
		string resource_path = ReturnCharacterSpritePath(boy_index);

		UI2DSprite body = CH_BOY[boy_index].transform.Find("Body").GetComponent<UI2DSprite>();
		body.sprite2D = Resources.Load<Sprite>(resource_path);
		body.MakePixelPerfect();
	}

	/// <summary>
	/// Maps 7–16 to Etc images, with 13 being "g1_before". Any other index returns string.Empty.
	/// </summary>
	string ReturnCharacterSpritePath(int boy_index)
	{
		string resource_path = string.Empty;

		if (boy_index == 7)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub1";
		}
		if (boy_index == 8)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub2";
		}
		if (boy_index == 9)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub3";
		}
		if (boy_index == 10)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub4";
		}
		if (boy_index == 11)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub5";
		}
		if (boy_index == 12)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub6";
		}
		if (boy_index == 13)
		{
			resource_path = "Images/Character/Ch/Etc/g1_before";
		}
		if (boy_index == 14)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub8";
		}
		if (boy_index == 15)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub9";
		}
		if (boy_index == 16)
		{
			resource_path = "Images/Character/Ch/Etc/character_sub10";
		}
		return resource_path;
	}
	public void SetEtcFace(int boy_index, int face_index)
	{
		// Etc characters get no face: the face sprite is cleared whatever face_index is.
		UI2DSprite face = CH_BOY[boy_index].transform.Find("Face").GetComponent<UI2DSprite>();
		face.sprite2D = null;
	}

}
