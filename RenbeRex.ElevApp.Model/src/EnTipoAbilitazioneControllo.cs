/*
 * Control enablement modes Implicita and Esplicita, data-contract serializable, with zero taken by
 * nonValorizzato.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Model
{
  [Serializable]
  [DataContract]
  public enum EnTipoAbilitazioneControllo
  {
    [EnumMember]nonValorizzato = 0,
    [EnumMember]Implicita = 1,
    [EnumMember]Esplicita = 2
  }
}
