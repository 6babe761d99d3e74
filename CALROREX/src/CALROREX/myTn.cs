using System;
using System.Windows.Forms;

namespace CALROREX
{
	/// <summary>
	/// Tree node of the project trees: its ImageIndex says what it is, Tag holds its id,
	/// PictureIndex the device picture (frmMenuPpal.ImageFileName) and Tags the extra numbers
	/// (station number, switch number, box and output of an assigned load).
	/// </summary>
	public class myTn : TreeNode
	{
		public int PictureIndex;
		public int[] Tags;

		public myTn(string text, int pictureIndex, int imageIndex, int selectedImageIndex, params int[] tags)
			: base(text, imageIndex, selectedImageIndex)
		{
			PictureIndex = pictureIndex;
			// With no extra numbers, Tags is an empty array, not null.
			Tags = tags;
		}
	}

	// Images of imageList1: the kind of a node in the trees
	public enum TreeImageEnum { Pr = 0, Fl = 1, Rm = 2, Ns = 3, Sw = 4, PC4 = 5, Ld = 6, AddedPc = 7, OutpAsig = 8, LdInStationTree = 9 }

	/// <summary>
	/// Same values as TreeImageEnum, which are imageList1 indexes and must keep its order.
	/// </summary>
	public enum SelNodeImageEnum { Pr = 0, Fl = 1, Rm = 2, Ns = 3, Sw = 4, PC4 = 5, Ld = 6, AddedPc = 7, OutpAsig = 8, LdInStationTree = 9 }

	public enum WhereIAm { Project = 0, Floor = 1, Room = 2, Station = 3, Switch = 4, PowerPack = 5, Load = 6, Outp = 7 }
}
