/*
 * Translates one scene's on-screen text and attaches its voice clips once, at scene start, based
 * on two saved integer preferences. Start reads the language flag, then picks a block by the
 * loaded scene's name. That block writes English strings into the numbered Text fields wired in
 * the Inspector. It also gives many of those Text objects' AudioSources, found on the object
 * itself, its parent or its grandparent, the clip with the same number. A second pass runs for
 * either language and empties the dialogue-style Text objects when subtitles are off, leaving the
 * clips in place. Start then schedules InvokeAch1 for two seconds later and starts
 * CoroutineUpdate, which wakes every half second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// All work happens inside Start, which Unity runs once per component instance after it is first
/// enabled. Changing the language or subtitle preference during a scene therefore has no visible
/// effect until the scene is loaded again and a new Start runs. The numbered fields carry no fixed
/// meaning: each scene's Inspector wiring decides which UI element each slot points at.
/// </summary>
public class English : MonoBehaviour {
	/// <summary>
	/// This is a public, serialized flag, and Start overwrites it only when the stored preference
	/// is exactly 0 or 1. For example, a stored 1 makes it true and a stored 0 makes it false. A
	/// stored 2 matches neither test, so the value set on the component in the scene is kept and
	/// decides whether the English block runs.
	/// </summary>
	public bool english;
	/// <summary>
	/// Each numbered slot means something different in each scene. For example, text1 is the first
	/// menu button label in the scene named Menu but the first spoken line in level0. Every slot
	/// that the running scene's branch touches must be assigned there. Otherwise the access throws,
	/// and the rest of Start is skipped, including the subtitle pass and the coroutine start.
	/// </summary>
	public Text text1;
	public Text text2;
	public Text text3;
	public Text text4;
	public Text text5;
	public Text text6;
	public Text text7;
	public Text text8;
	public Text text9;
	public Text text10;
	public Text text11;
	public Text text12;
	public Text text13;
	public Text text14;
	public Text text15;
	public Text text16;
	public Text text17;
	public Text text18;
	public Text text19;

	/// <summary>
	/// Slots text20 to text39 are reached only in level2part1, level1 and level2. Menu goes no
	/// higher than text7, level0 no higher than text16 and level0_2 no higher than text7, so those
	/// three scenes can leave these slots empty without any error.
	/// </summary>
	public Text text20;
	public Text text21;
	public Text text22;
	public Text text23;
	public Text text24;
	public Text text25;
	public Text text26;
	public Text text27;
	public Text text28;
	public Text text29;
	public Text text30;
	public Text text31;
	public Text text32;
	public Text text33;
	public Text text34;
	public Text text35;
	public Text text36;
	public Text text37;
	public Text text38;
	public Text text39;

	/// <summary>
	/// Slots from text40 up are reached in level2 only as far as text41, in both the English block
	/// and the subtitle pass. In level2, text42 and higher can therefore stay unassigned, while
	/// level2part1 and level1 still need them wired.
	/// </summary>
	public Text text40;
	public Text text41;
	public Text text42;
	public Text text43;
	public Text text44;
	public Text text45;
	public Text text46;
	public Text text47;
	public Text text48;
	public Text text49;
	public Text text50;
	public Text text51;
	public Text text52;
	public Text text53;
	public Text text54;
	public Text text55;
	public Text text56;
	public Text text57;
	public Text text58;
	public Text text59;

	/// <summary>
	/// Slots from text60 up are reached only in level2part1 and level1. level2part1 writes up to
	/// text82 and blanks up to text76, while level1 writes up to text87 and blanks up to text74.
	/// </summary>
	public Text text60;
	public Text text61;
	public Text text62;
	public Text text63;
	public Text text64;
	public Text text65;
	public Text text66;
	public Text text67;
	public Text text68;
	public Text text69;
	public Text text70;
	public Text text71;
	public Text text72;
	public Text text73;
	public Text text74;
	public Text text75;
	public Text text76;
	public Text text77;
	public Text text78;
	public Text text79;
	public Text text80;
	public Text text81;
	public Text text82;
	public Text text83;
	public Text text84;
	public Text text85;
	public Text text86;
	public Text text87;
	public Text text88;

	/// <summary>
	/// Clips pair with Text slots strictly by index: audioN only ever goes to the AudioSource found
	/// from textN, never to a different number. Clips are attached only inside the English block.
	/// With english false, every AudioSource keeps whatever clip the scene gives it, so those clips
	/// are the ones heard in that case.
	/// </summary>
	public AudioClip audio1;
	public AudioClip audio2;
	public AudioClip audio3;
	public AudioClip audio4;
	public AudioClip audio5;
	public AudioClip audio6;
	public AudioClip audio7;
	public AudioClip audio8;
	public AudioClip audio9;
	public AudioClip audio10;

	public AudioClip audio11;
	public AudioClip audio12;
	public AudioClip audio13;
	public AudioClip audio14;
	public AudioClip audio15;
	public AudioClip audio16;
	public AudioClip audio17;
	public AudioClip audio18;
	public AudioClip audio19;
	public AudioClip audio20;

	public AudioClip audio21;
	public AudioClip audio22;
	public AudioClip audio23;
	public AudioClip audio24;
	public AudioClip audio25;
	public AudioClip audio26;
	public AudioClip audio27;
	public AudioClip audio28;
	public AudioClip audio29;
	public AudioClip audio30;

	public AudioClip audio31;
	public AudioClip audio32;
	public AudioClip audio33;
	public AudioClip audio34;
	public AudioClip audio35;
	public AudioClip audio36;
	public AudioClip audio37;
	public AudioClip audio38;
	public AudioClip audio39;
	public AudioClip audio40;

	public AudioClip audio41;
	public AudioClip audio42;
	public AudioClip audio43;
	public AudioClip audio44;
	public AudioClip audio45;
	public AudioClip audio46;
	public AudioClip audio47;
	public AudioClip audio48;
	public AudioClip audio49;
	public AudioClip audio50;

	public AudioClip audio51;
	public AudioClip audio52;
	public AudioClip audio53;
	public AudioClip audio54;
	public AudioClip audio55;
	public AudioClip audio56;
	public AudioClip audio57;
	public AudioClip audio58;
	public AudioClip audio59;
	public AudioClip audio60;

	public AudioClip audio61;
	public AudioClip audio62;
	public AudioClip audio63;
	public AudioClip audio64;
	public AudioClip audio65;
	public AudioClip audio66;
	public AudioClip audio67;
	public AudioClip audio68;
	public AudioClip audio69;
	public AudioClip audio70;

	public AudioClip audio71;
	public AudioClip audio72;
	public AudioClip audio73;
	public AudioClip audio74;
	public AudioClip audio75;
	public AudioClip audio76;
	public AudioClip audio77;
	public AudioClip audio78;
	public AudioClip audio79;
	public AudioClip audio80;

	/// <summary>
	/// The highest clip index any branch attaches is audio76, in level2part1. level1 stops at
	/// audio73, and level0, level0_2 and level2 stop lower.
	/// </summary>
	public AudioClip audio81;
	public AudioClip audio82;
	public AudioClip audio83;
	public AudioClip audio84;
	public AudioClip audio85;
	public AudioClip audio86;
	public AudioClip audio87;
	public AudioClip audio88;
	public AudioClip audio89;

	/// <summary>
	/// Unity calls this before Start on the first enable and again on every later re-enable. The
	/// body is empty, so re-enabling the component does not redo the translation. Only the single
	/// Start call does that.
	/// </summary>
	void OnEnable() {
	}

	/// <summary>
	/// This method is reached only through the string passed to Invoke in Start. Renaming it
	/// without changing that string makes the delayed call find no method, and the compiler will
	/// not catch it. It compares the scene name with one fixed name, and the branch it guards
	/// contains no statements, so calling it changes no fields.
	/// </summary>
	void InvokeAch1() {
		if (Application.loadedLevelName == "testlevel") {
		}
	}

	/// <summary>
	/// The steps run in a required order: read the language flag, write the English text and clips,
	/// blank text if subtitles are off, then start the coroutine. The blanking pass must come after
	/// the English pass. If the two were swapped, English strings would be written back over the
	/// emptied Text objects and captions would reappear with subtitles disabled.
	/// </summary>
	void Start () {
		// This is scheduled before any preference is read, so it fires two seconds later whatever
		// the language or subtitle setting. If Start throws further down, the call is already
		// queued and still runs.
		Invoke ("InvokeAch1", 2.0f);
		// PlayerPrefs.GetInt returns 0 for a key that has never been saved. On a first run with no
		// stored choice, this test fails and the next one sets english to false, so the scene
		// keeps its authored text.
		if (PlayerPrefs.GetInt ("english") == 1)
			english = true;
		// These are two independent if statements, not an if/else. Only exactly 1 and exactly 0
		// change the flag. Any other stored integer, such as -1 or 5, leaves the serialized value
		// untouched.
		if (PlayerPrefs.GetInt ("english") == 0)
			english = false;

		// Every block below is guarded by the english flag. When it is false, no Text string and
		// no AudioSource clip is changed here, and each element shows what the scene was built
		// with. The scene-name tests are separate if statements, but the names differ, so at most
		// one block runs per scene.
		if (english == true) {

			// Scene names are compared as exact, case-sensitive strings, so a scene saved as
			// "menu" would match nothing and get no English. Menu only writes labels to text1
			// through text7 and attaches no audio, so these Text objects need no AudioSource.
			if (Application.loadedLevelName == "Menu") {
				text1.text = "Continue";
				text2.text = "New Game";
				text3.text = "Options";
				text4.text = "Exit";
				text5.text = "Options";
				text6.text = "subtitles";
				text7.text = "Sound Volume";
			}
			// level0 writes strings to text1 through text16 but attaches clips only to text1
			// through text13. text14 to text16 hold the chapter title and two control hints, which
			// carry no voice.
			if (Application.loadedLevelName == "level0") {
				text1.text = "Do you see that star?";
				text2.text = "Wait, which one? This one?";
				text3.text = "A little bit to the left. It’s a little reddish.";
				text4.text = "Ah, yeah… I see.";
				text5.text = "This is Betelgeuse. A huge red giant, a thousand times bigger in diameter that the Sun.";
				text6.text = "From where we are, it seems just a small dot.";
				text7.text = "It is very far from us. The most interesting thing about it is that it is at the final stage of the star’s life. Betelgeuse can explode today, or it can explode in one thousand years time.";
				text8.text = "Explode? Is it dangerous for us?";
				text9.text = "Most likely no, it is too far away from us. Do you know what strikes me most of all? Knowing that it might not exist but we can still see it. We see it the way it looked like many years ago...";
				text10.text = "Why so?";
				text11.text = "Don’t you know it? The speed of light is not so fast by space standards. It takes time till the light from the star reaches the Earth... So, looking at the starry sky, we actually see stars they way they were many years ago.";
				text12.text = "And if we look at the Earth… From there? With the help of the most powerful telescope?";
				text13.text = "Then we will see the past. Things that had earlier existed on Earth. We might even see dinosaurs. I think it is the only way to look into the past…";
				text14.text = "Chapter 1. Gaps";
				text15.text = "Press Space (gamepad - A) once again to skip the intro";
				text16.text = "Use mouse or left stick to look around";

				// Each of these Text objects must carry its own AudioSource. GetComponent returns
				// null when the component is missing, and setting clip on null throws, ending
				// Start before the subtitle pass. Assigning a clip does not start playback on its
				// own.
				text1.GetComponent<AudioSource>().clip = audio1;
				text2.GetComponent<AudioSource>().clip = audio2;
				text3.GetComponent<AudioSource>().clip = audio3;
				text4.GetComponent<AudioSource>().clip = audio4;
				text5.GetComponent<AudioSource>().clip = audio5;
				text6.GetComponent<AudioSource>().clip = audio6;
				text7.GetComponent<AudioSource>().clip = audio7;
				text8.GetComponent<AudioSource>().clip = audio8;
				text9.GetComponent<AudioSource>().clip = audio9;
				text10.GetComponent<AudioSource>().clip = audio10;
				text11.GetComponent<AudioSource>().clip = audio11;
				text12.GetComponent<AudioSource>().clip = audio12;
				// Clip assignment stops at text13. This matches the subtitle pass, which empties
				// exactly text1 through text13 in this scene, so the voiced lines and the
				// blankable lines are the same set.
				text13.GetComponent<AudioSource>().clip = audio13;

			}

			// level0_2 follows the level0 layout on a smaller scale. Strings go to text1 through
			// text7 and clips to text1 through text5. text6 and text7, the chapter title and the
			// skip hint, get neither a clip nor blanking.
			if (Application.loadedLevelName == "level0_2") {
				text1.text = "You know what has always bothered me in the idea of moving through time and space?";
				text2.text = "What?";
				text3.text = "That we are constantly on the move. Suppose I want to go half an hour back in time and... where will I find myself?";
				text4.text = "Where? ";
				text5.text = "In space. Because half an hour ago we were thousands of kilometers away from the point where we are now. The Earth is constantly rotating around the Sun while at the same time the whole solar system flies somewhere with a high speed, though we don't notice that…";
				text6.text = "Chapter 2. The Creature";
				text7.text = "Press Space (gamepad - A) once again to skip the intro";

				text1.GetComponent<AudioSource>().clip = audio1;
				text2.GetComponent<AudioSource>().clip = audio2;
				text3.GetComponent<AudioSource>().clip = audio3;
				text4.GetComponent<AudioSource>().clip = audio4;
				// As in level0, the voiced range, text1 to text5, is the same range the subtitle
				// pass empties here.
				text5.GetComponent<AudioSource>().clip = audio5;

			}

			// This is the largest dialogue block. Strings go to text1 through text75 and text77
			// through text82, but text76 gets no string here, so its shown text comes from the
			// scene. text77 to text82 are door and control hints that the subtitle pass leaves
			// visible.
			if (Application.loadedLevelName == "level2part1") {
				text1.text = "Hey, can anyone hear me? ";
				text2.text = "Yes. Something is happening here, answer me.";
				text3.text = "Ok, it means that someone is still there. I was afraid that I might die here… Which department are you from?";
				text4.text = "I am not from here, I don’t work here. I have caught a strange radio signal and decided to find out who is sending it. ";
				text5.text = "Oh, God, how did you get there? What is happening?";
				text6.text = "There is a huge... hole here, in the fence. Or something that looks like a hole. I went inside, there were several residential two-story buildings, and now I’m in a building with a bunch of boxes and some incomprehensible stuff.";
				text7.text = "Yeah, I think I understand where you are. Look, I need help; I won't get out of here alone. I’m in the underground laboratory. There is a small blockage here. You have to come down and help me. I will be grateful to you for my whole life.";
				text8.text = "Is anything happening here at all? Why isn’t anyone here?";
				text9.text = "There was an evacuation. Everyone who survived... Fled from here. But rescuers and military men should return here soon to deal with what has happened.";
				text10.text = "And what has happened? What has happened here? ";
				text11.text = "You’d better not know it.";
				text12.text = "Yeah? Then I’d better leave and go back home. ";
				text13.text = "No-no! Do you really want to be guilty of somebody’s death? I need to get out as soon as possible. Devices are still working after the experiment, but if you stay here for a long time, then... my body will be deadly damaged. ";
				text14.text = "Then tell me everything. ";
				text15.text = "It’s confidential. You have to work with to know it. ";
				text16.text = "Great, I’ve just graduated from university.";
				text17.text = "These are the consequences of an experiment we have conducted this morning. We’ve managed to create so-called breaches with the help of electromagnetic waves.";
				text18.text = "These are places in space that are tied to a specific place in the past or the future. We’ve learned to send radio signals to the past and even receive a signal from there. Theoretically, we can open breaches into the future.";
				text19.text = "Is it like a time machine?";
				text20.text = "Kind of. As a result of today’s experiment, we received a huge surge of energy. Breaches began to appear everywhere. True, it has already happened once. About three years ago, there was a similar case.";
				text21.text = "So you have been conducting these experiments for more than a year?";
				text22.text = "Yes.";
				text23.text = "Ok. I’ll have to explain lots of things to you, right? What shall I do now? ";
				text24.text = "So, right now you are near an entrance checkpoint next to the residential quarter. The shortest way out is to go to the offices of the second department through the laboratories. I have been working there for a while. Let’s try to close the breaches from there. Just listen carefully to everything I tell you. ";
				text25.text = "You will find a large iron door in one of the rooms. This is the way to the laboratories. There’s a digital security lock there. First you need to turn on the electricity. The emergency mode is on and electricity is off. Find the switches and turn them on. Then go to the door and use the code – 5824.";
				text26.text = "Ok, got it.";
				text27.text = "Why has everybody evacuated and left everything there? Why haven’t they saved things or fled? ";
				text28.text = "I’m in the back section of the underground complex. Today I have worked here alone. There is a small blockage next to the exit. And this blockage... is in the breach.";
				text29.text = "How’s that?";
				text30.text = "You’ve got here through the hole in the fence, right? ";
				text31.text = "Right.";
				text32.text = "This hole appeared because of the breach. Something that reminds a large sphere with a fragment of a certain time – the past or the future. ";
				text33.text = "This breach created a connection with the time when there was no fence, when there was no research centre. That’s why you could go through it. It is the same here. I can’t leave the room because of the breach.";
				text34.text = "With the blockage?";
				text35.text = "With the ground. Apparently, it created a connection with the time when this tunnel and the rooms had not yet been dug. You just need to turn off all the devices here.";
				text36.text = "And what’s the trick? Why haven’t they turned everything off during evacuation? ";
				text37.text = "When you turn off the devices, we will have less than half an hour to get out of here. Due to the changes in the state of the system, oscillations of electromagnetic waves and pulses, there will be breaches everywhere in even greater numbers. ";
				text38.text = "However, then, in a couple of hours, things should calm down and come back to normal. Then scientists will be able to return.";
				text39.text = "Will there be breaches everywhere? Is this dangerous?";
				text40.text = "We have studied the effect of the breaches on the human body... it did not end well. When they appear, a connection with a certain time is formed. You can travel through time, but in parts.";
				text41.text = "In parts?";
				text42.text = "Yes, for example, your hand will find itself in the 80s, and you will stay here. Or... you can be both in the past and in the present. In short, no one has successfully been able to move in time.";
				text43.text = "Have you conducted experiments on people?";
				text44.text = "Yes, people. Volunteers. That’s it, I can’t say more. It’s confidential.";
				text45.text = "You haven’t introduced yourself. ";
				text46.text = "Nikolai. ";
				text47.text = "Sasha. Ok, I’ll try to find you. Speak to you later. ";
				text48.text = "Over.";
				text49.text = "Are you by? I have managed to open the door with the digital security lock, and now I’m in some kind of a corridor. Here... It seems there’s someone here besides me. ";
				text50.text = "Nikolai, can you hear me? Are you by?  ";
				text51.text = "Damn it!";
				text52.text = "Hey, how are you doing? Where are you now?  ";
				text53.text = "Oh, there is connection again. For some reason, I could not contact you. I walked through the corridor. There is a new breach here; I went further in the same direction.  ";
				text54.text = "Aha, you have to walk further, to the laboratories.";
				text55.text = "Are you sure that there’s no one there? It seems to me that I’ve seen someone and heard something that reminded a groan…  ";
				text56.text = "Damn it… ";
				text57.text = "What? Was it just a vision?";
				text58.text = "It must have freed itself. ";
				text59.text = "It?";
				text60.text = "The creature. Now stop and listen to me very carefully. It is very, very important. This is one of the consequences of our experiment. The creature looks like a human being, but its body is distorted. It sees badly in the dark and doesn’t hear well. ";
				text61.text = "And it emits powerful electromagnetic radiation, including in the spectrum of radio waves. So, take out the receiver and try to find the wave with the signal it emanates. If you hear the silence, it means that it is far away. And if you hear something that sounds like a low rumble, it’s somewhere near. ";
				text62.text = "The closer it is, the louder you’ll hear it. So, the basic rules run as follows: Turn off the light and hide in the dark, if you hear that it is near; wait until it goes away; listen to the radio to find out how far it is and go out into the lit rooms only when you don’t hear it; if it catches you, you’re dead.";
				text63.text = "Could you have told me about it earlier? ";
				text64.text = "Sorry. I didn’t know that it has gone out.  ";
				text65.text = "How many more surprises have you prepared for me? ";
				text66.text = "That’s it. So, let’s try to drive it into a breach and kill it. You need to find a room with several computers behind the bars. You’ll go there yourself, and on the other side there will be a breach, into which you’ll have to lure the creature. In short, if you see something similar, get in touch with me. ";
				text67.text = "Ok, I’ll do that. Over.  ";
				text68.text = "Good luck. Everything will go smoothly. Over. ";
				text69.text = "Have you called me?";
				text70.text = "Yes. You have to help me. Let’s try to open the breach. It is necessary to configure all the transmitters for one wave. Go to the room on the opposite and start the preparations. I’ll end with the programming part. ";
				text71.text = "Which wave shall I choose? ";
				text72.text = "It doesn’t matter. Any wave will do. The point is that all transmitters have to be synchronized. ";
				text73.text = "And what if we can still change the past, what if we try sending a message? It will be possible to avoid so many problems... This way we can save the complex from closing. ";
				text74.text = "Interfering into the past? I don't think that this is a good idea. Nobody knows what it can lead to. You could have as well proposed to try preventing the disintegration of the USSR.";
				text75.text = "Disintegration of the USSR? What?!";
				text77.text = "This is the door to an extra room. You don't have to open it to complete the game";
				// text78 to text81 receive the same hint string, but each is its own slot. Each
				// must therefore be wired separately in this scene, or the first missing one
				// throws and stops the rest of Start.
				text78.text = "To switch the frequency of transmitter, use scroll wheel or D-pad. Press E (gamepad - X) button to return";
				text79.text = "To switch the frequency of transmitter, use scroll wheel or D-pad. Press E (gamepad - X) button to return";
				text80.text = "To switch the frequency of transmitter, use scroll wheel or D-pad. Press E (gamepad - X) button to return";
				text81.text = "To switch the frequency of transmitter, use scroll wheel or D-pad. Press E (gamepad - X) button to return";
				text82.text = "You can skip the dialogue by removing the radio or turning it off.";

				// Clip pairing here skips several indices: text18, text25, text33, text38, text61,
				// text62, text70 to text72, text74 and text75 receive no clip. Any AudioSource on
				// those objects keeps its scene clip. text76 is the reverse case: it gets no
				// string above but does get audio76 at the end of this list.
				text1.GetComponent<AudioSource>().clip = audio1;
				text2.GetComponent<AudioSource>().clip = audio2;
				text3.GetComponent<AudioSource>().clip = audio3;
				text4.GetComponent<AudioSource>().clip = audio4;
				text5.GetComponent<AudioSource>().clip = audio5;
				text6.GetComponent<AudioSource>().clip = audio6;
				text7.GetComponent<AudioSource>().clip = audio7;
				text8.GetComponent<AudioSource>().clip = audio8;
				text9.GetComponent<AudioSource>().clip = audio9;
				text10.GetComponent<AudioSource>().clip = audio10;
				text11.GetComponent<AudioSource>().clip = audio11;
				text12.GetComponent<AudioSource>().clip = audio12;
				text13.GetComponent<AudioSource>().clip = audio13;
				text14.GetComponent<AudioSource>().clip = audio14;
				text15.GetComponent<AudioSource>().clip = audio15;
				text16.GetComponent<AudioSource>().clip = audio16;
				text17.GetComponent<AudioSource>().clip = audio17;
				text19.GetComponent<AudioSource>().clip = audio19;
				text20.GetComponent<AudioSource>().clip = audio20;
				text21.GetComponent<AudioSource>().clip = audio21;
				text22.GetComponent<AudioSource>().clip = audio22;
				text23.GetComponent<AudioSource>().clip = audio23;
				text24.GetComponent<AudioSource>().clip = audio24;
				text26.GetComponent<AudioSource>().clip = audio26;
				text27.GetComponent<AudioSource>().clip = audio27;
				text28.GetComponent<AudioSource>().clip = audio28;
				text29.GetComponent<AudioSource>().clip = audio29;
				text30.GetComponent<AudioSource>().clip = audio30;
				text31.GetComponent<AudioSource>().clip = audio31;
				text32.GetComponent<AudioSource>().clip = audio32;
				text34.GetComponent<AudioSource>().clip = audio34;
				text35.GetComponent<AudioSource>().clip = audio35;
				text36.GetComponent<AudioSource>().clip = audio36;
				text37.GetComponent<AudioSource>().clip = audio37;
				text39.GetComponent<AudioSource>().clip = audio39;
				text40.GetComponent<AudioSource>().clip = audio40;
				text41.GetComponent<AudioSource>().clip = audio41;
				text42.GetComponent<AudioSource>().clip = audio42;
				text43.GetComponent<AudioSource>().clip = audio43;
				text44.GetComponent<AudioSource>().clip = audio44;
				text45.GetComponent<AudioSource>().clip = audio45;
				text46.GetComponent<AudioSource>().clip = audio46;
				text47.GetComponent<AudioSource>().clip = audio47;
				text48.GetComponent<AudioSource>().clip = audio48;
				text49.GetComponent<AudioSource>().clip = audio49;
				text50.GetComponent<AudioSource>().clip = audio50;
				text51.GetComponent<AudioSource>().clip = audio51;
				text52.GetComponent<AudioSource>().clip = audio52;
				text53.GetComponent<AudioSource>().clip = audio53;
				text54.GetComponent<AudioSource>().clip = audio54;
				text55.GetComponent<AudioSource>().clip = audio55;
				text56.GetComponent<AudioSource>().clip = audio56;
				text57.GetComponent<AudioSource>().clip = audio57;
				text58.GetComponent<AudioSource>().clip = audio58;
				text59.GetComponent<AudioSource>().clip = audio59;
				text60.GetComponent<AudioSource>().clip = audio60;
				text63.GetComponent<AudioSource>().clip = audio63;
				text64.GetComponent<AudioSource>().clip = audio64;
				text65.GetComponent<AudioSource>().clip = audio65;
				text66.GetComponent<AudioSource>().clip = audio66;
				text67.GetComponent<AudioSource>().clip = audio67;
				text68.GetComponent<AudioSource>().clip = audio68;
				// For text69 and text73, the AudioSource is looked up two levels up the hierarchy,
				// on the parent of the parent. These Text objects must stay nested at exactly that
				// depth. If one is moved up a level, the lookup lands on a different object, and
				// if either parent is missing, the access throws.
				text69.transform.parent.parent.GetComponent<AudioSource>().clip = audio69;
				text73.transform.parent.parent.GetComponent<AudioSource>().clip = audio73;
				text76.GetComponent<AudioSource>().clip = audio76;

			}

			// level1 mixes spoken lines, credits, control tutorials and scene notes in one
			// numbered range. text13 is not written here, so it keeps its scene text. Clips go to
			// only a selected subset, listed after the strings.
			if (Application.loadedLevelName == "level1") {
				text1.text = "I am an ordinary radio amateur. There are thousands of us all over the country. Several months ago I caught a strange signal with my receiver.";
				text2.text = "It made incomprehensible sounds and for a couple of times I could hear something that reminded human voices. ";
				text3.text = "The most interesting thing is that, judging by the maps, there is nothing in the place the signal is coming from...";
				text4.text = "I decided to find out what caused these strange signals. I almost got to the place. Here is the road that leads to the side the signal is coming from. There is clearly something there.";
				// text5 to text9 use \n so that one Text object shows several lines. These credit
				// slots are outside the subtitle pass's ranges, so they stay visible when
				// subtitles are off.
				text5.text = "Programming: \n Ivan Petrenko\nPavel Orlovsky\nDmitry Volkonin";
				text6.text = "3D Modelling:\nMaxim Fedorin\nDmitry Volkonin";
				text7.text = "Level Design:\n Ivan Petrenko\nDmitry Volkonin";
				text8.text = "Voices:\nAdam Brightwell\nMarco Ferreira-Lima\nHenry Walcott\nEmily Hartford\nVera Solntseva\nWrenna";
				text9.text = "Autor of the idea:\n Ivan Petrenko";
				// The control prompts, text10 to text12 and text14 to text17 plus text20, are not
				// blanked by the subtitle pass, so the tutorial stays readable with subtitles
				// disabled.
				text10.text = "You have a flashlight with you\nPress the left mouse button (gamepad - B) to turn it on or off\nClick the right mouse button (gamepad - left trigger) to zoom in the image\n";
				text11.text = "Press the Q button (gamepad - Y) to switch between the lamp and the radio\nSelect the radio\n";
				text12.text = "Your main tool is the radio\nUse the mouse wheel (gamepad - D-pad) to switch the frequency\nWhen you hear sounds different from normal noise, it means that you have detected a signal transmitted by some object\n";
				text14.text = "Press the left mouse button (gamepad - B) to turn the radio off or on\nIt constantly makes noise when it is on\nSometimes you will have to be quiet not to be discovered\n";
				text15.text = "Hold the SHIFT button (gamepad - left stick button) when you are walking if you want to run\nYou can’t run for a long time. It takes time to recover";
				text16.text = "To interact with the objects, open or close the doors press E (gamepad - X)";
				text17.text = "The game is saved automatically when you see this logo";
				text18.text = "Wow, there is a whole complex here! But why is nobody here? It’s strange. It looks as if something has happened here. ";
				text19.text = "What the hell…";
				text20.text = "Go inside the breach\nThe screen will turn black and white\nThen select the radio and try to find a signal heard only inside the breach\n";
				text21.text = "Hey, can anyone hear me? Hi there! Is there anybody here? Answer me! Hey!";
				text22.text = "It seems to be an important building. Perhaps, I should go in. Probably, I'll have the chance to find out something there. There is a door behind the burning truck. I must get there somehow. ";
				text23.text = "It's strange. Somehow, my actions made the burning truck disappear. These strange spheres... cracks... they are apparently tied to a specific time, so I can hear the voices of people who were once talking in this place. ";
				text24.text = "When I change something inside, maybe I change the course of time. The truck exploded a long time ago, in the garage. Anyway, now I can go inside.";
				text25.text = "So... If my calculations are correct, then these radio waves can be the cause of the abnormalities that arose during the testing last week...";
				text26.text = "When we linked all our electronics, turned on the transmitter, there was something like a breach in the space. Our sensors have caught a fairly powerful flow of energy along with the radio waves coming... from this breach. ";
				text27.text = "But what we’ve seen is still not quite clear. It was a kind of space distortion. There must be an error in our calculations. ";
				text28.text = "In addition to radio waves, we can observe the visible spectrum. Any radiation other than radio waves is a side effect in our experiments. And it must be it.";
				text29.text = "What if we there is gamma radiation? It might be dangerous. We must tell the fron office to give us more tools – at least the Geiger counter…";
				text30.text = "Well, how is my beauty doing? Will you fix it?";
				text31.text = "Yes, I had a look at it. I’ll fix it in a couple of hours. It’s no big deal.";
				text32.text = "Ah, I’ve brought the wires. You’ll be able to fix them and it won’t spark any longer. You won’t have to go to the city. ";
				text33.text = "Oh, thank you. You’ve really helped!";
				text34.text = "One very strange thing has happened today. We sent a radio signal with the help of our device and... Nothing happened. ";
				text35.text = "The message was supposed to be received in another building. But there was silence on the air. We disconnected the device and went to our workplaces.";
				text36.text = "Ten minutes later I heard this message on my receiver. It was exactly the same. It was my voice. As if this message came with a huge delay. ";
				text37.text = "But how? And then where had it been it all this time? I assembled the team and we repeated the experience again. The message disappeared, but ten minutes later I received the signal. It appeared from the place we had sent the signal to. Maybe, the device recorded the message and then sent it with a delay. ";
				text38.text = "At least, we’d thought so. But no. After we turned off all the devices after sending, as well as the power in the room, the result was the same. We couldn't understand the cause of this abnormality. We’ll have to keep on working. ";
				text39.text = "What did you want to talk about?";
				text40.text = "I think I have to quit.";
				text41.text = "What? Why? Do you think it’s that easy to go away from here? ";
				text42.text = "Don’t you see what is happening? They can’t explain it. According to theoretical calculations, nothing like that should have happened at all! ";
				text43.text = "What are you talking about? ";
				text44.text = "You know what I mean. It wasn’t just a vision. You’ve seen that, too. Stop pretending. We could see something like a circle for a couple of seconds... And there were the same corridors as in our room, only the paint was different, and there was other furniture. How can you explain this? ";
				text45.text = "It was just a vision. There is a concentration of a lot of energy at this place. It can lead to any distortions in the visible spectrum. ";
				text46.text = "Why aren't we allowed to participate in any important experiments? Another department... They have obviously discovered something, and the authorities are hiding this from us. I don't know. All this is very strange. And dangerous. ";
				text47.text = "Run, quick!";
				text48.text = "I’ve left all of my things in the apartment, all of my documents! ";
				text49.text = "Forget about them! Think of your life! Faster! To the main entrance! ";
				text50.text = "I understand that you are making your calculations here, but why do you need such secrecy?";
				text51.text = "Darling, we’ve already spoken about that… I need it for my work. If we do everything right, I might get a bonus payment. You know how much we need money right now. ";
				text52.text = "Apart from your electronics, we store pickles and other things in our basement. Do I have to look for you every time I need to open the door?";
				text53.text = "Ok, I will make another key, I’ve already told you! ";
				text54.text = "Meanwhile leave it here! ";
				text55.text = "Where? It’s not safe! Anyone can get here and find my calculations…";
				text56.text = "Nobody cares about your calculations! Listen to me – from now on you will leave the key on the window sill with the flowers in our apartment. Do not carry it along. ";
				text57.text = "When will you fix our Zil? It’s been standing still for so many days… It’s high time we went to the city. ";
				text58.text = "Why do you keep talking about it? I’ll fix it, I’ve told you! I’ll ask Vitiok to have a look at it and he’ll say what the problem is. Though, he himself has some problems. He says that the wiring in the garage sparks. And there are no wires to fix it, he has to go to the city, but he can’t. And we don't want a fire, right? ";
				text59.text = "He could have taken them from the factory. The wires, I mean. ";
				text60.text = "What are you trying to say? You can’t just take things from the factory, he is an honest man. This is stealing, you can’t do that.";
				text61.text = "We changed the wires, too, some tome ago, do you remember? And we had some of them left";
				text62.text = "Ah, right! We have to look for them. We must have left them in the basement of the garage. I’ll help him and he’ll help me. ";
				text63.text = "This road leads back. I have to go the other way round.";
				text64.text = "It's better not go into the woods. I can get lost.";
				text65.text = "Hello";
				text66.text = "Nikolai, why aren’t you at the laboratory? ";
				text67.text = "This is not Nikolai. I am not from here. Who is talking? Where are you? There is nobody here, something has happened…";
				text68.text = "You’re talking rubbish. What has happened to you? ";
				text69.text = "I repeat it once again – I got to the base, but there is no one here.";
				text70.text = "I am looking into the yard of your house. People are walking there. I don't understand what you mean. Are you drunk? Nothing like that has ever happened to you. ";
				text71.text = "Where are you? How can I find you?";
				text72.text = "Hey, I’m sick of these jokes. I’ll come up to you now and kick your ass. You'll get what you deserve from the front office. ";
				text73.text = "All senior ranks are coming tomorrow. They will conduct a scientific experiment. Security measures should be strengthened. Despite a large number of people, examine everyone very carefully at the entrance checkpoint.";
				text74.text = "Patrolling has to be more frequent, you have to perform it every hour. Any violations have to be reported immediately to a higher-ranking official. ";
				// text75 to text87 lie past text74, where the level1 subtitle pass stops, so these
				// notes and radio-tutorial steps are never emptied.
				text75.text = "1988, USSR";
				text76.text = "A breach is a zone where you can find a new radio signal that can be heard only inside it.";
				text77.text = "Press Q (gamepad - Y) to switch to the radio.";
				text78.text = "Press the left mouse button (gamepad - B) to turn on the radio.";
				text79.text = "Scroll the mouse wheel up or down (gamepad - D-pad) to find a new radio signal.\nDon't pay attention to the local radio station.";
				text80.text = "Press the E button (gamepad - X) to continue the game.\n";
				text81.text = "If you don't know where to go next and what to do, you can try to catch the “navigation signal.”\n\nLet's stop and try to do it.";
				text82.text = "Press Q (gamepad - Y) to switch to the radio.";
				text83.text = "Press the left mouse button (gamepad - B) to turn on the radio.";
				text84.text = "Scroll the mouse wheel up or down (gamepad - D-pad) to find the radio signal. \nThe bulb on the radio should turn green. This means that you have caught a signal that comes from an object you need to interact with.";
				text85.text = "Excellent! You found the signal!\nNow try to turn in different directions and determine which side the volume of the signal is louder.";
				text86.text = "This signal is coming from there. Try to go in this direction and you will find something interesting.\n\nEvery time you feel confused and don't know what to do next, use the radio to catch the “navigation signal” and determine where to go.\n\nPress the E button ((gamepad - X) to continue the game.";
				text87.text = "Your current goal can be found with the help of the radio. Find the \"navigation signal\" (marked with a green light bulb) and go to the place where the signal is the loudest.";

				// text1's AudioSource is one level up, on its parent, unlike the grandparent
				// lookups that follow. text2 to text4 get no clip here, even though the subtitle
				// pass blanks them along with text1.
				text1.transform.parent.GetComponent<AudioSource>().clip = audio1;
				// From here on, clips go to the grandparent of selected Text slots only: text18,
				// text19, text21 to text23, text25, text30, text34, text39, text47, text50,
				// text57, text63, text64 and, further down, text73. Slots between those indices
				// get no clip from this code. Each named slot must keep its two-level nesting.
				text18.transform.parent.parent.GetComponent<AudioSource>().clip = audio18;
				text19.transform.parent.parent.GetComponent<AudioSource>().clip = audio19;
				text21.transform.parent.parent.GetComponent<AudioSource>().clip = audio21;
				text22.transform.parent.parent.GetComponent<AudioSource>().clip = audio22;
				text23.transform.parent.parent.GetComponent<AudioSource>().clip = audio23;
				text25.transform.parent.parent.GetComponent<AudioSource>().clip = audio25;
				text30.transform.parent.parent.GetComponent<AudioSource>().clip = audio30;
				text34.transform.parent.parent.GetComponent<AudioSource>().clip = audio34;
				text39.transform.parent.parent.GetComponent<AudioSource>().clip = audio39;
				text47.transform.parent.parent.GetComponent<AudioSource>().clip = audio47;
				text50.transform.parent.parent.GetComponent<AudioSource>().clip = audio50;
				text57.transform.parent.parent.GetComponent<AudioSource>().clip = audio57;
				text63.transform.parent.parent.GetComponent<AudioSource>().clip = audio63;
				text64.transform.parent.parent.GetComponent<AudioSource>().clip = audio64;
				// text65 to text72 carry their own AudioSource, like the level0 lines. Those eight
				// Text objects need the component directly on them, not on an ancestor.
				text65.GetComponent<AudioSource>().clip = audio65;
				text66.GetComponent<AudioSource>().clip = audio66;
				text67.GetComponent<AudioSource>().clip = audio67;
				text68.GetComponent<AudioSource>().clip = audio68;
				text69.GetComponent<AudioSource>().clip = audio69;
				text70.GetComponent<AudioSource>().clip = audio70;
				text71.GetComponent<AudioSource>().clip = audio71;
				text72.GetComponent<AudioSource>().clip = audio72;
				text73.transform.parent.parent.GetComponent<AudioSource>().clip = audio73;
			}

			// level2 writes text1 through text41, including the closing card, the thank-you
			// message and the credits in text37 to text39. Clips go directly to text1 through
			// text24 and to text34 and text35, and through the grandparent for text25.
			if (Application.loadedLevelName == "level2") {
				text1.text = "Are you by? I have found the room. What shall I do next? ";
				text2.text = "Try to lure this creature into the breach. When it is inside, turn on the switch. The breach must collapse. The creature must disappear with it. ";
				text3.text = "Are you sure that it will work?";
				text4.text = "Not completely. But we have to try. ";
				text5.text = "Are you by? Aleksandr, answer me! Can you hear me? Are you by? Answer me, God damn it! What is happening? ";
				text6.text = "It hasn’t worked. ";
				text7.text = "What is happening? What has happened to the creature? ";
				text8.text = "It is still free. It is somewhere near. ";
				text9.text = "Heck! Get out of there! The fastest way from the building is through the laboratory on the first floor. There is a large metal door. Next to it, there is a computer, enter the code 5824 and you’ll be able to go further.";
				text10.text = "Got it.";
				text11.text = "Are you by? I have found the room. I’ll try tom open the doors.";
				text12.text = "Damn it! The password is wrong!";
				text13.text = "What do you mean? It can’t be true! Have they changed it?";
				text14.text = "What shall I do now?";
				text15.text = "Ok, I’ve got an idea, but there is no guarantee that it’ll work. It should show the power consumption. How much is it now? ";
				text16.text = "Power consumption? Ok… I’m looking for it… Yes, I can see it – one hundred and eighty kilowatts.";
				text17.text = "Yeah, apparently these devices, supporting the breaches, consume a lot of power. Almost the maximum load for this department. ";
				text18.text = "What are you driving at?";
				text19.text = "We’ll try to arrange an overload. An emergency protocol will work and all the doors with digital security locks will automatically open.";
				text20.text = "And how will we arrange the overload?";
				text21.text = "Almost all the devices in the department are already on... Try to turn on the light in the rooms. If you find that computers are turned off, turn them on. ";
				text22.text = "So, I have to turn on the lights in very room?";
				text23.text = "Yes, turn it on until an overload occurs. There are twenty rooms – it must be enough. And be careful. Jokes are bad with the creature. Try not to spend too much time in the lit rooms.";
				text24.text = "Got it. Over. ";
				text25.text = "So, we came here at your request. In recent weeks, I’ve received many questions regarding our new research on the effects of electromagnetic waves on humans.  ";
				text26.text = "The study of how we can interact with the breaches is the most important direction of the research at the moment. And, most importantly, no one has ever conducted such studies before. We are approaching the discovery of even greater opportunities for humanity, the ones people could only dream of earlier.";
				text27.text = "But, most of the questions I’ve received are related to the safety of our experiments. So, I have to say that we do our best to protect human lives, including the lives of those ones who are the test subjects. We carry out all necessary theoretical calculations. ";
				text28.text = "Before we started conducting an experiment involving human beings, we have studied the effect electromagnetic waves and breaches have on animals. Besides, the test subjects are proud to take part in such an important matter. ";
				text29.text = "Then tell me, please, why haven’t we seen these heroes, these people who take part in the experiments? Why haven’t they come to this meeting? ";
				text30.text = "They are very busy. But, I will take your wish into account, and next time you’ll be able to ask them questions. ";
				text31.text = "I have a question, too. There are rumours throughout the department that one of the experiments failed, and you killed a man.";
				text32.text = "I’ve heard that, too! They say that you’ve turned him into a monster! ";
				text33.text = "Well, how can you, scientists, the brain of the mankind, believe these rumours? Nothing like this has happened. I am very upset that there is such absurd hearsay in our complex. ";
				text34.text = "Done. Electricity and devices are off. ";
				text35.text = "Good, now you can walk through that door with the digital security lock. ";
				text36.text = "This is the door to an extra room. You don't have to open it to complete the game";
				text37.text = "To be continued...";
				// The \n sequences in this string become real line breaks, so the message displays
				// as stacked lines inside one Text object. text36 to text41 stay visible when
				// subtitles are off.
				text38.text = "Thank you for buying the game in early access.\nThis way you have already helped the project.\nYour opinion is very important to us.\nYou can influence the future of the project.\nWe are always available on the page of the Steam game";
				text39.text = "Project Manager:\nIvan Petrenko\n\nProgramming:\nIvan Petrenko\nPavel Orlovsky\nDmitry Volkonin\n\n3D-modeling:\nDmitry Volkonin\nMaxim Fedorin\n\nLevel-design:\nIvan Petrenko\nDmitry Volkonin\n\nStory and dialogues:\nIvan Petrenko\n\nVoiceovers:\nRoman Kuzmenko\nBoris Tamarin\nVera Solntseva\nEgor Lesnoy\nArtem Kravets\nThe quiet lantern\nIvan Petrenko\nNIGHTOWL\nFerreira-Lima\nHenry Walcott (YouTube: ExampleChannel)\nEmily Hartford\nWrenna\n\n\nTranslation into English:\nGleb Sorokin\n\nTesting:\nYuri Baranov\nRoman Kuzmenko\nStepan Gromov\nMarco Ferreira-Lima\n\n\nNorthern Pine team";
				text40.text = "Your current goal can be found with the help of the radio. Find the \"navigation signal\" (marked with a green light bulb) and go to the place where the signal is the loudest.";
				text41.text = "The light is on:";

				text1.GetComponent<AudioSource>().clip = audio1;
				text2.GetComponent<AudioSource>().clip = audio2;
				text3.GetComponent<AudioSource>().clip = audio3;
				text4.GetComponent<AudioSource>().clip = audio4;
				text5.GetComponent<AudioSource>().clip = audio5;
				text6.GetComponent<AudioSource>().clip = audio6;
				text7.GetComponent<AudioSource>().clip = audio7;
				text8.GetComponent<AudioSource>().clip = audio8;
				text9.GetComponent<AudioSource>().clip = audio9;
				text10.GetComponent<AudioSource>().clip = audio10;
				text11.GetComponent<AudioSource>().clip = audio11;
				text12.GetComponent<AudioSource>().clip = audio12;
				text13.GetComponent<AudioSource>().clip = audio13;
				text14.GetComponent<AudioSource>().clip = audio14;
				text15.GetComponent<AudioSource>().clip = audio15;
				text16.GetComponent<AudioSource>().clip = audio16;
				text17.GetComponent<AudioSource>().clip = audio17;
				text18.GetComponent<AudioSource>().clip = audio18;
				text19.GetComponent<AudioSource>().clip = audio19;
				text20.GetComponent<AudioSource>().clip = audio20;
				text21.GetComponent<AudioSource>().clip = audio21;
				text22.GetComponent<AudioSource>().clip = audio22;
				text23.GetComponent<AudioSource>().clip = audio23;
				text24.GetComponent<AudioSource>().clip = audio24;
				// Of the text25 to text33 run, only text25 receives audio, through its
				// grandparent. The subtitle pass still empties every slot from text25 to text33.
				text25.transform.parent.parent.GetComponent<AudioSource>().clip = audio25;
				text34.GetComponent<AudioSource>().clip = audio34;
				text35.GetComponent<AudioSource>().clip = audio35;
			}




		}
		// This pass sits outside the english test, so it blanks lines for either language. A
		// stored 1 disables subtitles, while 0, a missing key or any other integer leaves the text
		// as written. Only the text is cleared, and clips attached above stay assigned. Menu has
		// no block here, so its labels are never emptied.
		if (PlayerPrefs.GetInt ("disable_subtitles") == 1) {
			// The range text1 to text13 matches the voiced range above. text14 to text16 keep the
			// title and control hints.
			if (Application.loadedLevelName == "level0") {
					text1.text = "";
					text2.text = "";
					text3.text = "";
					text4.text = "";
					text5.text = "";
					text6.text = "";
					text7.text = "";
					text8.text = "";
					text9.text = "";
					text10.text = "";
					text11.text = "";
					text12.text = "";
					text13.text = "";
				}	
			// Empties text1 to text5 and keeps text6 and text7, so the chapter title and skip hint
			// still show.
			if (Application.loadedLevelName == "level0_2") {
					text1.text = "";
					text2.text = "";
					text3.text = "";
					text4.text = "";
					text5.text = "";
				}
			// Empties text1 to text4, text18, text19 and text21 to text74. The credits and prompts
			// in text5 to text17, the prompt in text20 and everything from text75 to text87 keep
			// their text, and text13 keeps whatever the scene holds.
			if (Application.loadedLevelName == "level1") {
				text1.text = "";
				text2.text = "";
				text3.text = "";
				text4.text = "";
				text18.text = "";
				text19.text = "";
				text21.text = "";
				text22.text = "";
				text23.text = "";
				text24.text = "";
				text25.text = "";
				text26.text = "";
				text27.text = "";
				text28.text = "";
				text29.text = "";
				text30.text = "";
				text31.text = "";
				text32.text = "";
				text33.text = "";
				text34.text = "";
				text35.text = "";
				text36.text = "";
				text37.text = "";
				text38.text = "";
				text39.text = "";
				text40.text = "";
				text41.text = "";
				text42.text = "";
				text43.text = "";
				text44.text = "";
				text45.text = "";
				text46.text = "";
				text47.text = "";
				text48.text = "";
				text49.text = "";
				text50.text = "";
				text51.text = "";
				text52.text = "";
				text53.text = "";
				text54.text = "";
				text55.text = "";
				text56.text = "";
				text57.text = "";
				text58.text = "";
				text59.text = "";
				text60.text = "";
				text61.text = "";
				text62.text = "";
				text63.text = "";
				text64.text = "";
				text65.text = "";
				text66.text = "";
				text67.text = "";
				text68.text = "";
				text69.text = "";
				text70.text = "";
				text71.text = "";
				text72.text = "";
				text73.text = "";
				text74.text = "";
			}
			// Empties text1 through text76, so text76 is blank even though the English block gave
			// it no string. text77 to text82 stay visible as gameplay hints.
			if (Application.loadedLevelName == "level2part1") {
				text1.text = "";
				text2.text = "";
				text3.text = "";
				text4.text = "";
				text5.text = "";
				text6.text = "";
				text7.text = "";
				text8.text = "";
				text9.text = "";
				text10.text = "";
				text11.text = "";
				text12.text = "";
				text13.text = "";
				text14.text = "";
				text15.text = "";
				text16.text = "";
				text17.text = "";
				text18.text = "";
				text19.text = "";
				text20.text = "";
				text21.text = "";
				text22.text = "";
				text23.text = "";
				text24.text = "";
				text25.text = "";
				text26.text = "";
				text27.text = "";
				text28.text = "";
				text29.text = "";
				text30.text = "";
				text31.text = "";
				text32.text = "";
				text33.text = "";
				text34.text = "";
				text35.text = "";
				text36.text = "";
				text37.text = "";
				text38.text = "";
				text39.text = "";
				text40.text = "";
				text41.text = "";
				text42.text = "";
				text43.text = "";
				text44.text = "";
				text45.text = "";
				text46.text = "";
				text47.text = "";
				text48.text = "";
				text49.text = "";
				text50.text = "";
				text51.text = "";
				text52.text = "";
				text53.text = "";
				text54.text = "";
				text55.text = "";
				text56.text = "";
				text57.text = "";
				text58.text = "";
				text59.text = "";
				text60.text = "";
				text61.text = "";
				text62.text = "";
				text63.text = "";
				text64.text = "";
				text65.text = "";
				text66.text = "";
				text67.text = "";
				text68.text = "";
				text69.text = "";
				text70.text = "";
				text71.text = "";
				text72.text = "";
				text73.text = "";
				text74.text = "";
				text75.text = "";
				text76.text = "";

			}
			// Empties text1 through text35, covering both voiced and unvoiced lines. text36 to
			// text41 keep the door hint, closing card, credits, navigation tip and the light
			// label.
			if (Application.loadedLevelName == "level2") {
					text1.text = "";
					text2.text = "";
					text3.text = "";
					text4.text = "";
					text5.text = "";
					text6.text = "";
					text7.text = "";
					text8.text = "";
					text9.text = "";
					text10.text = "";
					text11.text = "";
					text12.text = "";
					text13.text = "";
					text14.text = "";
					text15.text = "";
					text16.text = "";
					text17.text = "";
					text18.text = "";
					text19.text = "";
					text20.text = "";
					text21.text = "";
					text22.text = "";
					text23.text = "";
					text24.text = "";
					text25.text = "";
					text26.text = "";
					text27.text = "";
					text28.text = "";
					text29.text = "";
					text30.text = "";
					text31.text = "";
					text32.text = "";
					text33.text = "";
					text34.text = "";
					text35.text = "";
				}	
		}
		// This is started last, so it runs only if every assignment above succeeded. Any exception
		// earlier in Start leaves the coroutine unstarted while the scheduled Invoke still fires.
		StartCoroutine (CoroutineUpdate());
	}

	/// <summary>
	/// WaitForSeconds counts scaled game time, so with Time.timeScale at 0 the loop stays suspended
	/// until time runs again. Unity stops the coroutine when this GameObject is deactivated or
	/// destroyed. Setting the component's enabled flag to false does not stop it.
	/// </summary>
	IEnumerator CoroutineUpdate() {
			// There is no exit condition. Besides the object going away, only StopCoroutine or
			// StopAllCoroutines on this component ends the loop, and each pass just waits another
			// half second.
			while (true) {
			yield return new WaitForSeconds (0.5f);
			}
	}
	
	/// <summary>
	/// Unity calls this once per frame while the component is enabled. Its body is empty, so all
	/// translation and clip setup is the one-time pass in Start, and nothing is refreshed
	/// afterwards.
	/// </summary>
	void Update () {

	}
}
