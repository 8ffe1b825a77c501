/*
 * Moves the cursor onto a stage cell and fills the stage-name and description labels, using this
 * GameObject's own name, such as "A-1" or "B-9", as the stage key. Text is picked first by the
 * language setting and then by that key. Each description is a TextMeshPro rich-text heading
 * enlarged by 12, then a line break and an optional body. Finally, the twinkle effect is shown
 * only when the stage is playable, using the same enable check MenuSection.StartStage applies
 * before launching.
 */
using System.Linq;
using UnityEngine;

namespace Shooting
{
	public class MenuCameraCtrl : MonoBehaviour
	{
		/// <summary>
		/// Position the cursor jumps to; it need not be this object's own transform.
		/// </summary>
		public Transform Target;
		public GameObject CursurObj;
		/// <summary>
		/// Rewritten on every call, so no text from the previous stage remains.
		/// </summary>
		public TMPro.TextMeshPro Description;
		public TMPro.TextMeshPro StageName;
		public GameObject CursorTwinkle;

		/// <summary>
		/// Needs Target, CursurObj, Description, StageName and CursorTwinkle assigned, or the first
		/// access to a missing one throws.
		/// </summary>
		public void SetCameraTarget()
		{
			CursurObj.transform.position = Target.position;
			// The label shows the object name verbatim, so renaming a cell in the scene changes
			// both this label and the key used by the switches and the enable check.
			StageName.text = this.name;

            // Only JP and EN have their own branches; every other language value falls to the
            // default branch, which holds Chinese text.
            switch (GlobalDataPackage.SettingData.Lang)
            {
				case Language.JP:
					{
						switch (this.name)
						{
							// Each case sets the heading with = and then appends the body with +=,
							// so the order matters: swapping them would drop the heading.
							case "A-1":
								{	
									Description.text = "<size=+12>弾幕の基礎指導篇 序章</size>\r\n";
									Description.text += "伝説の光線剣妖精が伝授する弾幕の基礎レッスンへようこそ！";
									break;
								}
							case "A-2":
								{
									Description.text = "<size=+12>弾の種類と当たり判定範囲の紹介</size>\r\n";
									Description.text += "このステージでは、全ての弾幕のあたり判定範囲が表示されます，達人でも判定が分からないと～";
									break;
								}
							case "A-3":
								{
									Description.text = "<size=+12>ランダム弾紹介</size>\r\n";
									Description.text += "ランダム弾は面白いぞ～";
									break;
								}
							case "A-4":
								{
									Description.text = "<size=+12>固定弾紹介</size>\r\n";
									Description.text += "絶対的固定と相対的固定";
									break;
								}
							case "A-5":
								{
									Description.text = "<size=+12>に自機狙い入門</size>\r\n";
									Description.text += "自機狙い入門は初心者の第一歩です";
									break;
								}
							case "A-6":
								{
									Description.text = "<size=+12>奇数弾と偶数弾入門</size>\r\n";
									Description.text += "基礎的自機依存弾";
									break;
								}
							case "A-7":
								{
									// A-7 has no body; its line break sits inside the size tag
									// before the title, so the title shows on the second line at
									// the enlarged size.
									Description.text = "<size=+12>\r\n進撃の偶数弾！！</size>\r\n";
									break;
								}
							// B-stage bodies only describe unlock requirements; whether the stage
							// is open is decided by CheckStageEnable below, so changing the rules
							// there calls for matching text in all three languages.
							case "B-1":
								{
									Description.text = "<size=+12>超低速テクニック</size>\r\n";
									Description.text += "解除条件：A-7クリア";
									break;
								}
							case "B-2":
								{
									Description.text = "<size=+12>自機狙いの対応策——切り返し</size>\r\n";
									Description.text += "解除条件：1ミス以内にB-1クリア";
									break;
								}
							case "B-3":
								{
									Description.text = "<size=+12>自機狙いの対応策——回転</size>\r\n";
									Description.text += "解除条件：1ミス以内にB-2クリア";
									break;
								}
							case "B-4":
								{
									Description.text = "<size=+12>組合せ弹幕——固定弹+自機狙い</size>\r\n";
									Description.text += "解除条件：1ミス以内にB-3クリア";
									break;
								}
							case "B-5":
								{
									Description.text = "<size=+12>組合せ弹幕——ランダム弾+自機狙い</size>\r\n";
									Description.text += "解除条件：1ミス以内にB-4クリア";
									break;
								}
							case "B-6":
								{
									Description.text = "<size=+12>組合せ弹幕——速度が異なる自機狙い</size>\r\n";
									Description.text += "解除条件：1ミス以内にB-5クリア";
									break;
								}
							case "B-7":
								{
									Description.text = "<size=+12>安定位置紹介</size>\r\n";
									Description.text += "解除条件：1ミス以内にB-6クリア";
									break;
								}
							case "B-8":
								{
									Description.text = "<size=+12>交差弾紹介</size>\r\n";
									Description.text += "解除条件：ノーミスでB-7クリア";
									break;
								}
							case "B-9":
								{
									Description.text = "<size=+12>まとめ</size>\r\n";
									Description.text += "解除条件：ノーミスでB-8クリア";
									break;
								}
							// Any name outside A-1..A-7 and B-1..B-9 gets an empty description
							// instead of keeping the previous stage's text.
							default:
								Description.text = string.Empty;
								break;
						}
						break;
					}
				// The keys here match the JP branch one to one; a new stage needs a case in each
				// of the three branches, or that language shows an empty description.
				case Language.EN:
                    {
						switch (this.name)
						{
							case "A-1":
								{
									Description.text = "<size=+12>Preamble to Basic Danmaku Tutorial</size>\r\n";
									Description.text += "A lecture from Lightsaber Fairy on the fundamentals of danmaku dodging.";
									break;
								}
							case "A-2":
								{
									Description.text = "<size=+12>Intro to Bullet Types and Hitboxes</size>\r\n";
									Description.text += "Hitboxes are shown on all bullets during the lesson. Good to know even if you are a danmaku expert.";
									break;
								}
							case "A-3":
								{
									Description.text = "<size=+12>Intro to Randomized Shots</size>\r\n";
									Description.text += "Randomized shots come in many varieties and shapes.";
									break;
								}
							case "A-4":
								{
									Description.text = "<size=+12>Intro to Fixed Shots</size>\r\n";
									Description.text += "Absolute fixed shots and relative fixed shots.";
									break;
								}
							case "A-5":
								{
									Description.text = "<size=+12>Intro to Aimed Shots</size>\r\n";
									Description.text += "Understanding aimed shots is the first step towards becoming a better player.";
									break;
								}
							case "A-6":
								{
									Description.text = "<size=+12>Intro to Odd and Even Shots</size>\r\n";
									Description.text += "The basics of player-dependent patterns.";
									break;
								}
							case "A-7":
								{
									Description.text = "<size=+12>\r\nAttack On Even Shots!!</size>\r\n";
									break;
								}
							case "B-1":
								{
									Description.text = "<size=+12>The Border-Tapping Technique</size>\r\n";
									Description.text += "Unlock: Beat A-7";
									break;
								}
							case "B-2":
								{
									Description.text = "<size=+12>Reacting to Aimed Shots: Restreaming</size>\r\n";
									Description.text += "Unlock: Beat B-1 losing 1 life or fewer";
									break;
								}
							case "B-3":
								{
									Description.text = "<size=+12>Reacting to Aimed Shots: Circling</size>\r\n";
									Description.text += "Unlock: Beat B-2 losing 1 life or fewer";
									break;
								}
							case "B-4":
								{
									Description.text = "<size=+12>Combined Pattern: Fixed+Aimed</size>\r\n";
									Description.text += "Unlock: Beat B-3 losing 1 life or fewer";
									break;
								}
							case "B-5":
								{
									Description.text = "<size=+12>Combined Pattern: Randomized+Aimed</size>\r\n";
									Description.text += "Unlock: Beat B-4 losing 1 life or fewer";
									break;
								}
							case "B-6":
								{
									Description.text = "<size=+12>Combined Pattern: Variable Speed Aimed Shots</size>\r\n";
									Description.text += "Unlock: Beat B-5 losing 1 life or fewer";
									break;
								}
							case "B-7":
								{
									Description.text = "<size=+12>Intro to Safe Spots</size>\r\n";
									Description.text += "Unlock: Beat B-6 losing 1 life or fewer";
									break;
								}
							case "B-8":
								{
									Description.text = "<size=+12>Intro to Interwoven Shots</size>\r\n";
									Description.text += "Unlock: Beat B-7 without taking a hit";
									break;
								}
							case "B-9":
								{
									Description.text = "<size=+12>Integrated Task</size>\r\n";
									Description.text += "Unlock: Beat B-8 without taking a hit";
									break;
								}
							default:
								Description.text = string.Empty;
								break;
						}
						break;
					}
				// Also catches any Language value added later, which would then show these texts.
				default:
					{
						switch (this.name)
						{
							case "A-1":
								{
									Description.text = "<size=+12>弹幕基础教学篇·序章</size>\r\n";
									Description.text += "由传说中的光剑妖精主讲的基础教学课程，欢迎收看！";
									break;
								}
							case "A-2":
								{
									Description.text = "<size=+12>弹型与判定范围介绍</size>\r\n";
									Description.text += "本关中所有子弹显示判定范围，就算弹幕高手在游戏前也要先摸清判定哦～";
									break;
								}
							case "A-3":
								{
									Description.text = "<size=+12>随机弹介绍</size>\r\n";
									Description.text += "随机弹的花样很多的哦～";
									break;
								}
							case "A-4":
								{
									Description.text = "<size=+12>固定弹介绍</size>\r\n";
									Description.text += "包括绝对固定和相对固定";
									break;
								}
							case "A-5":
								{
									Description.text = "<size=+12>自机狙入门</size>\r\n";
									Description.text += "对自机狙的理解是沙包成长的第一步！";
									break;
								}
							case "A-6":
								{
									Description.text = "<size=+12>奇数弹与偶数弹入门</size>\r\n";
									Description.text += "基础的自机相关弹幕";
									break;
								}
							case "A-7":
								{
									Description.text = "<size=+12>\r\n进击的偶数弹！！</size>\r\n";
									break;
								}
							case "B-1":
								{
									Description.text = "<size=+12>贴版微移技巧</size>\r\n";
									Description.text += "开启条件：通过A-7";
									break;
								}
							case "B-2":
								{
									Description.text = "<size=+12>自机狙应对技巧——折返</size>\r\n";
									Description.text += "开启条件：通过B-1，损失不超过1残";
									break;
								}
							case "B-3":
								{
									Description.text = "<size=+12>自机狙应对技巧——绕圈</size>\r\n";
									Description.text += "开启条件：通过B-2，损失不超过1残";
									break;
								}
							case "B-4":
								{
									Description.text = "<size=+12>组合弹幕——固定弹+自机狙</size>\r\n";
									Description.text += "开启条件：通过B-3，损失不超过1残";
									break;
								}
							case "B-5":
								{
									Description.text = "<size=+12>组合弹幕——随机弹+自机狙</size>\r\n";
									Description.text += "开启条件：通过B-4，损失不超过1残";
									break;
								}
							case "B-6":
								{
									Description.text = "<size=+12>组合弹幕——多段速自机狙</size>\r\n";
									Description.text += "开启条件：通过B-5，损失不超过1残";
									break;
								}
							case "B-7":
								{
									Description.text = "<size=+12>安定点简介</size>\r\n";
									Description.text += "开启条件：通过B-6，损失不超过1残";
									break;
								}
							case "B-8":
								{
									Description.text = "<size=+12>交叉弹简介</size>\r\n";
									Description.text += "开启条件：无伤通过B-7";
									break;
								}
							case "B-9":
								{
									Description.text = "<size=+12>综合</size>\r\n";
									Description.text += "开启条件：无伤通过B-8";
									break;
								}
							default:
								Description.text = string.Empty;
								break;
						}
						break;
					}
			}

			// Uses the same arguments as the check in MenuSection.StartStage, the MistyZ plane at
			// Normal difficulty, so the twinkle tells whether pressing the stage would launch it
			// or play the invalid sound.
			CursorTwinkle.SetActive(GlobalDataPackage.PData.CheckStageEnable(this.name, MyPlaneFullName.MistyZ.ToString(), DifficultLevel.Normal));
		}
	}
}
