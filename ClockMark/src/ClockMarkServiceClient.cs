using System.ServiceModel;
using ClockMarkServer;


[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class ClockMarkServiceClient : System.ServiceModel.ClientBase<IClockMarkService>, IClockMarkService
{
    
    public ClockMarkServiceClient()
    {
    }
    
    public ClockMarkServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName)
    {
    }
    
    public ClockMarkServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
    {
    }
    
    public ClockMarkServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
    {
    }
    
    public ClockMarkServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
    {
    }
    
    public System.Boolean IsServiceUp()
    {
        return base.Channel.IsServiceUp();
    }
    
    public System.Boolean IsExistingUser(System.String[] uuid)
    {
        return base.Channel.IsExistingUser(uuid);
    }
    
    public System.Boolean IsUserLoginValid(System.String[] uuid)
    {
        return base.Channel.IsUserLoginValid(uuid);
    }
    
    public System.Boolean CreateNewUser(System.String[] uuid)
    {
        return base.Channel.CreateNewUser(uuid);
    }
    
    public System.Boolean DeleteExistingUser(System.String[] uuid)
    {
        return base.Channel.DeleteExistingUser(uuid);
    }
    
    public System.DateTime GetXmlFileTimeStamp(System.String[] uuid, System.String xmlFileName)
    {
        return base.Channel.GetXmlFileTimeStamp(uuid, xmlFileName);
    }
    
    public System.String GetXmlFile(System.String[] uuid, System.String xmlFileName)
    {
        return base.Channel.GetXmlFile(uuid, xmlFileName);
    }
    
    public System.Boolean PutXmlFile(System.String[] uuid, System.String xmlFileName, System.String xmlFile)
    {
        return base.Channel.PutXmlFile(uuid, xmlFileName, xmlFile);
    }
}
