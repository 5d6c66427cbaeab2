namespace AmazonCheck
{
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);

}
