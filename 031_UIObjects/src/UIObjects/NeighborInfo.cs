namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for NeighborInfo.
	/// </summary>
	public class NeighborInfo
	{
		//New change to add neighbor infomation, you can change this one for complicated initial button focus
		public UIObject mTopObject;
		public UIObject mBottomObject;
		public UIObject mLeftObject;
		public UIObject mRightObject;
		
		/// <summary>
		/// Returns the neighbour stored for the given direction. The result is null when that
		/// neighbour was never assigned or the value is outside the enum.
		/// </summary>
		public UIObject GetNeighbor(Direction direction)
		{
			UIObject obj = null;
			switch(direction)
			{
				case Direction.left:
				{
					obj = this.mLeftObject;
					break;
				}
				case Direction.right:
				{
					obj = this.mRightObject;
					break;
				}
				case Direction.top:
				{
					obj = this.mTopObject;
					break;
				}
				case Direction.bottom:
				{
					obj = this.mBottomObject;
					break;
				}
				default:
				{
					break;
				}
			}

			return obj;
		}

		public enum Direction
		{
			left,
			right,
			top,
			bottom
		}
	}
}
