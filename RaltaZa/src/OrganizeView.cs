/*
 * Holds the layout rectangles, images and state for one row of a subscription management list,
 * with a feed variant that adds an address rectangle and a separator line. Assigning
 * FrameRectangle triggers UpdateLocation, which places every sub-rectangle at fixed x positions
 * offset by the frame's Y, so a row is moved by setting that one property. Images are picked once
 * in the constructor from an ImgHelper. User actions reach listeners through the Do methods, each
 * of which raises its event with the row itself as the argument.
 */
using LorreLio;
using System.Drawing;

namespace RaltaZa
{
	public class ManageBookingNodeBase
	{

		#region 构造与变量
		public const string RENAME_TEXT = "重命名";

		private bool isChecked;
		private string displayName;
		private NodeCategory nodeType;
		private NodeBase nodeTag;


		protected Rectangle frameRectangle;
		protected Rectangle itemTypeRectangle;
		protected Rectangle chbRectangle;
		protected Rectangle displayNameRectangle;
		protected Rectangle renameTextRectangle;
		protected Rectangle btnFirstRectangle;
		private Rectangle btnSecondRectangle;
		private Rectangle btnTriangleRectangle;

		protected Image itemTypeImg;
		private Image chbCheckedNormalImg;
		private Image chbUnCheckedNormalImg;
		private Image chbCheckedBackgroundImg;
		private Image chbCheckedMouseEnterImg;
		private Image chbUnCheckedBackgroundImg;
		private Image chbUnCheckedMouseEnterImg;
		private Image renameTextImg;
		private Image btnFirstBackgroundImg;
		private Image btnFirstMouseLeaveImg;
		private Image btnFirstMouseEnterImg;
		private Image btnFirstMouseDownImg;
		private Image btnSecondBackgroundImg;
		private Image btnSecondMouseLeaveImg;
		private Image btnSecondMouseEnterImg;
		private Image btnSecondMouseDownImg;
		private Image btnTriangleImg;


		/// <summary>
		/// The constructor stores the frame in the field, not through FrameRectangle, so no layout
		/// is computed yet and the sub-rectangles stay empty until FrameRectangle is assigned. The
		/// first and second buttons get the same image set, taken from DicBtnManageBookImgPick by
		/// state.
		/// </summary>
		public ManageBookingNodeBase(Rectangle frameRectangle, ImgHelper imgHelper)
		{

			this.frameRectangle = frameRectangle;


			this.itemTypeImg = imgHelper.TreeImagesPick[1];
			this.btnFirstBackgroundImg = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
			this.btnFirstMouseDownImg = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
			this.btnFirstMouseEnterImg = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
			this.btnFirstMouseLeaveImg = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
			this.btnTriangleImg = imgHelper.DicDDBtnTriangleImg;
			this.btnSecondBackgroundImg = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
			this.btnSecondMouseDownImg = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
			this.btnSecondMouseEnterImg = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
			this.btnSecondMouseLeaveImg = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
			// Checked images come from the Normal and MouserOver states, unchecked ones from
			// MouserDown and Disable; the background and normal image of each checkbox state are
			// the same picture.
			this.chbCheckedBackgroundImg = imgHelper.CheckBoxsImgPick[ImageState.Normal];
			this.chbCheckedNormalImg = imgHelper.CheckBoxsImgPick[ImageState.Normal];
			this.chbCheckedMouseEnterImg = imgHelper.CheckBoxsImgPick[ImageState.MouserOver];
			this.chbUnCheckedBackgroundImg = imgHelper.CheckBoxsImgPick[ImageState.MouserDown];
			this.chbUnCheckedNormalImg = imgHelper.CheckBoxsImgPick[ImageState.MouserDown];
			this.chbUnCheckedMouseEnterImg = imgHelper.CheckBoxsImgPick[ImageState.Disable];

		}
		#endregion

		#region 导出属性
		public bool IsChecked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}

		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		public NodeCategory NodeType
		{
			get { return nodeType; }
			set { nodeType = value; }
		}

		/// <summary>
		/// NodeTag links the row back to the model node it shows; NodeType and DisplayName are
		/// stored separately and are not read from it here.
		/// </summary>
		public NodeBase NodeTag
		{
			get { return nodeTag; }
			set { nodeTag = value; }
		}


		/// <summary>
		/// This setter is the only place in these classes that calls UpdateLocation, so writing the
		/// field directly skips relayout; the virtual call also runs the feed override.
		/// </summary>
		public Rectangle FrameRectangle
		{
			get { return frameRectangle; }
			set { frameRectangle = value; UpdateLocation(); }
		}
		/// <summary>
		/// The sub-rectangle setters only store the value; the next FrameRectangle assignment
		/// overwrites them.
		/// </summary>
		public Rectangle ItemTypeRectangle
		{
			get { return itemTypeRectangle; }
			set { itemTypeRectangle = value; }
		}
		public Rectangle ChbRectangle
		{
			get { return chbRectangle; }
			set { chbRectangle = value; }
		}
		public Rectangle DisplayNameRectangle
		{
			get { return displayNameRectangle; }
			set { displayNameRectangle = value; }
		}
		public Rectangle RenameTextRectangle
		{
			get { return renameTextRectangle; }
			set { renameTextRectangle = value; }
		}
		public Rectangle BtnFirstRectangle
		{
			get { return btnFirstRectangle; }
			set { btnFirstRectangle = value; }
		}
		public Rectangle BtnSecondRectangle
		{
			get { return btnSecondRectangle; }
			set { btnSecondRectangle = value; }
		}

		public Rectangle BtnTriangleRectangle
		{
			get { return btnTriangleRectangle; }
			set { btnTriangleRectangle = value; }
		}

		/// <summary>
		/// Image setters only replace the constructor's picks and redraw nothing themselves.
		/// </summary>
		public Image ItemTypeImg
		{
			get { return itemTypeImg; }
			set { itemTypeImg = value; }
		}
		public Image ChbCheckedNormalImg
		{
			get { return chbCheckedNormalImg; }
			set { chbCheckedNormalImg = value; }
		}
		public Image ChbUnCheckedNormalImg
		{
			get { return chbUnCheckedNormalImg; }
			set { chbUnCheckedNormalImg = value; }
		}
		public Image ChbCheckedBackgroundImg
		{
			get { return chbCheckedBackgroundImg; }
			set { chbCheckedBackgroundImg = value; }
		}
		public Image ChbCheckedMouseEnterImg
		{
			get { return chbCheckedMouseEnterImg; }
			set { chbCheckedMouseEnterImg = value; }
		}
		public Image ChbUnCheckedBackgroundImg
		{
			get { return chbUnCheckedBackgroundImg; }
			set { chbUnCheckedBackgroundImg = value; }
		}
		public Image ChbUnCheckedMouseEnterImg
		{
			get { return chbUnCheckedMouseEnterImg; }
			set { chbUnCheckedMouseEnterImg = value; }
		}
		public Image RenameTextImg
		{
			get { return renameTextImg; }
			set { renameTextImg = value; }
		}

		public Image BtnFirstBackgroundImg
		{
			get { return btnFirstBackgroundImg; }
			set { btnFirstBackgroundImg = value; }
		}
		public Image BtnFirstMouseLeaveImg
		{
			get { return btnFirstMouseLeaveImg; }
			set { btnFirstMouseLeaveImg = value; }
		}
		public Image BtnFirstMouseEnterImg
		{
			get { return btnFirstMouseEnterImg; }
			set { btnFirstMouseEnterImg = value; }
		}
		public Image BtnFirstMouseDownImg
		{
			get { return btnFirstMouseDownImg; }
			set { btnFirstMouseDownImg = value; }
		}

		public Image BtnSecondBackgroundImg
		{
			get { return btnSecondBackgroundImg; }
			set { btnSecondBackgroundImg = value; }
		}
		public Image BtnSecondMouseLeaveImg
		{
			get { return btnSecondMouseLeaveImg; }
			set { btnSecondMouseLeaveImg = value; }
		}
		public Image BtnSecondMouseEnterImg
		{
			get { return btnSecondMouseEnterImg; }
			set { btnSecondMouseEnterImg = value; }
		}
		public Image BtnSecondMouseDownImg
		{
			get { return btnSecondMouseDownImg; }
			set { btnSecondMouseDownImg = value; }
		}

		public Image BtnTriangleImg
		{
			get { return btnTriangleImg; }
			set { btnTriangleImg = value; }
		}
		#endregion


		#region 函数
		/// <summary>
		/// Positions are absolute in x and relative to the frame in y. For a frame at Y = 100 the
		/// type icon and checkbox sit at y 109, the name and rename label at 111, both buttons at
		/// 107, and the triangle at 112.
		/// </summary>
		protected virtual void UpdateLocation()
		{

			this.itemTypeRectangle = new Rectangle(25, 9 + this.frameRectangle.Y, 15, 15);
			this.chbRectangle = new Rectangle(44, 9 + this.frameRectangle.Y, 15, 15);
			// Only the location of the name rectangle changes; its width and height carry over
			// from the previous value, so they stay zero unless set through DisplayNameRectangle.
			this.displayNameRectangle = new Rectangle(61, 11 + this.frameRectangle.Y, this.displayNameRectangle.Width, this.displayNameRectangle.Height);
			this.renameTextRectangle = new Rectangle(367, 11 + this.frameRectangle.Y, 50, 14);
			this.btnFirstRectangle = new Rectangle(435, 7 + this.frameRectangle.Y, 85, 21);
			this.btnSecondRectangle = new Rectangle(530, 7 + this.frameRectangle.Y, 85, 21);

			// The triangle spans x 600 to 610, inside the second button's span of 530 to 615.
			this.btnTriangleRectangle = new Rectangle(600, 12 + this.frameRectangle.Y, 10, 10);
		}
		#endregion




		#region 委托、事件
		/// <summary>
		/// Each Do method checks for subscribers before raising, so calling it with no handler
		/// attached does nothing.
		/// </summary>
		public event DeleteFeedDelegate deleteFeedDelegate;
		public void DoDelete()
		{
			if (deleteFeedDelegate != null)
			{
				deleteFeedDelegate(this);
			}
		}

		public event MergeFeedDelegate mergeFeedDelegate;
		public void DoMerge()
		{
			if (mergeFeedDelegate != null)
			{
				mergeFeedDelegate(this);
			}
		}

		public event CheckedNodeDelegate checkedNodeDelegate;
		public void DoCheck()
		{
			if (checkedNodeDelegate != null)
			{
				checkedNodeDelegate(this);
			}
		}

		public event RenameDelegate renameDelegate;
		public void DoRename()
		{
			if (renameDelegate != null)
			{
				renameDelegate(this);
			}
		}
		#endregion
	}

	public class ManageBookingFeedBase : ManageBookingNodeBase
	{
		public const string DELETEFEED_TEXT = "删除订阅";
		public const string MERGEFEED_TEXT = "合并订阅";
		
		#region 构造与变量
		private string feedUrl;
		private bool isShow;

		private Point[] feedLine;
		private Rectangle feedAddressRectangle;

		/// <summary>
		/// The base constructor has already stored the frame and picked TreeImagesPick[1]; this
		/// replaces the type image with TreeImagesPick[0].
		/// </summary>
		public ManageBookingFeedBase(Rectangle frameRectangle, ImgHelper imgHelper) : base(frameRectangle, imgHelper)
		{
			this.frameRectangle = frameRectangle;

			this.itemTypeImg = imgHelper.TreeImagesPick[0];

		}
		#endregion


		#region 导出属性
		public string FeedUrl
		{
			get { return feedUrl; }
			set { feedUrl = value; }
		}
		public bool IsShow
		{
			get { return isShow; }
			set { isShow = value; }
		}

		public Point[] FeedLine
		{
			get { return feedLine; }
			set { feedLine = value; }
		}
		public Rectangle FeedAddressRectangle
		{
			get { return feedAddressRectangle; }
			set { feedAddressRectangle = value; }
		}
		#endregion

		#region 函数
		/// <summary>
		/// Runs the base layout first, then adds the address rectangle and the separator line. For
		/// a frame at Y = 0 the address sits at (58, 35) and the line runs from (36, 53) to (600,
		/// 53); like the name rectangle, the address keeps its previous size.
		/// </summary>
		protected override void UpdateLocation()
		{
			base.UpdateLocation();

			this.feedAddressRectangle = new Rectangle(58, 35 + this.frameRectangle.Y, this.feedAddressRectangle.Width, this.feedAddressRectangle.Height);

			this.feedLine = new Point[2] { new Point(36, 53 + this.frameRectangle.Y), new Point(600, 53 + this.frameRectangle.Y)};
		}
		#endregion
	}
}
