namespace AmazonCheck
{
    public enum CheckItemType
    {
        Non,
        Modifi,
        Under
    }
}
