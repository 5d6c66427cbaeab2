namespace AmazonCheck.Amazon { }
