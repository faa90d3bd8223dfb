using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace RENVAVEX.Domain.ServiceRENVAVEX
{
    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RENVAVEXClient : System.ServiceModel.ClientBase<IMEEP>, IMEEP
    {

        public RENVAVEXClient()
        {
        }

        public RENVAVEXClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public RENVAVEXClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public RENVAVEXClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public RENVAVEXClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public System.DateTime DataHoraAtual()
        {
            return base.Channel.DataHoraAtual();
        }

        public System.Threading.Tasks.Task<System.DateTime> DataHoraAtualAsync()
        {
            return base.Channel.DataHoraAtualAsync();
        }

        public System.DateTime DataHoraAtualComFusoHorario(int fusoHorario)
        {
            return base.Channel.DataHoraAtualComFusoHorario(fusoHorario);
        }

        public System.Threading.Tasks.Task<System.DateTime> DataHoraAtualComFusoHorarioAsync(int fusoHorario)
        {
            return base.Channel.DataHoraAtualComFusoHorarioAsync(fusoHorario);
        }

        public System.DateTime DataHoraUtcAtual()
        {
            return base.Channel.DataHoraUtcAtual();
        }

        public System.Threading.Tasks.Task<System.DateTime> DataHoraUtcAtualAsync()
        {
            return base.Channel.DataHoraUtcAtualAsync();
        }
    }

}
