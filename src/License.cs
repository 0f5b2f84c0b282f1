using System.Xml.Serialization;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/LicenseFile.xsd")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/LicenseFile.xsd", IsNullable=false)]
public class License {

    /// <remarks/>
    public string CompanyName;

    /// <remarks/>
    public string ProductName;

    /// <remarks/>
    public string ProductCode;

    /// <remarks/>
    public string LicenseKey;
}
