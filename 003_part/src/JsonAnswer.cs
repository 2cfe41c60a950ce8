public partial class JsonAnswer{
		/// <summary>
		/// Member of the partial JsonAnswer; it is null until assigned.
		/// </summary>
		public NewsArea[] grapichNewsAreas;
}
