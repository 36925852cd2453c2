using System;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        /// <summary>
        /// What the compiler keeps for the empty UI callbacks ("() => { }", as SublinkWork_Copy
        /// passes) of the copy and cut workers in CopyCutPasteCommand.AndroidGoldenImgLink.cs: one delegate a kind.
        /// </summary>
        private sealed class mp
        {
            internal static readonly mp aph = new mp();
            internal static Action apu, apv, apw, apx, apy, apz;

            internal void arc() { }
            internal void ard() { }
            internal void are() { }
            internal void arf() { }
            internal void arg() { }
            internal void arh() { }
        }
    }
}
