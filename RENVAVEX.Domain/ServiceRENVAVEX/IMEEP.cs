namespace RENVAVEX.Domain.ServiceRENVAVEX {
    using System;
    
    
    /// <summary>
    /// Representa a implementação de um contrato de serviço especificado usando WSDL.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceRENVAVEX.IMEEP")]
    public interface IMEEP {
        
        /// <summary>
        /// Método de serviço.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMEEP/DataHoraAtual", ReplyAction="http://tempuri.org/IMEEP/DataHoraAtualResponse")]
        System.DateTime DataHoraAtual();
        
        /// <summary>
        /// Método de serviço.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMEEP/DataHoraAtual", ReplyAction="http://tempuri.org/IMEEP/DataHoraAtualResponse")]
        System.Threading.Tasks.Task<System.DateTime> DataHoraAtualAsync();
        
        /// <summary>
        /// Método de serviço.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMEEP/DataHoraAtualComFusoHorario", ReplyAction="http://tempuri.org/IMEEP/DataHoraAtualComFusoHorarioResponse")]
        System.DateTime DataHoraAtualComFusoHorario(int fusoHorario);
        
        /// <summary>
        /// Método de serviço.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMEEP/DataHoraAtualComFusoHorario", ReplyAction="http://tempuri.org/IMEEP/DataHoraAtualComFusoHorarioResponse")]
        System.Threading.Tasks.Task<System.DateTime> DataHoraAtualComFusoHorarioAsync(int fusoHorario);
        
        /// <summary>
        /// Método de serviço.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMEEP/DataHoraUtcAtual", ReplyAction="http://tempuri.org/IMEEP/DataHoraUtcAtualResponse")]
        System.DateTime DataHoraUtcAtual();
        
        /// <summary>
        /// Método de serviço.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMEEP/DataHoraUtcAtual", ReplyAction="http://tempuri.org/IMEEP/DataHoraUtcAtualResponse")]
        System.Threading.Tasks.Task<System.DateTime> DataHoraUtcAtualAsync();
    }
}
