/*
 * Unity asset holding one sticker's name, playback settings and frame textures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Agens.Stickers
{
    public class Sticker : ScriptableObject
    {
        public string Name;
        public int Fps = 15;
        public int Repetitions;
        public int Index;
        public bool Sequence;
        public List<Texture2D> Frames;

        /// <summary>
        /// Copies every setting from sticker and sets Index to i; the Unity object name also takes
        /// Name, and Frames is assigned by reference, so both stickers share one list.
        /// </summary>
        public void CopyFrom(Sticker sticker, int i)
        {
            name = sticker.Name;
            Name = sticker.Name;
            Fps = sticker.Fps;
            Repetitions = sticker.Repetitions;
            Index = i;
            Sequence = sticker.Sequence;
            Frames = sticker.Frames;
        }
    }
}
