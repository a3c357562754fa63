/*
 * Declares the read form of HART command 128, whose reply carries fourteen one-byte enumeration
 * values describing the process connection, sensor, seal and capillary build. Each
 * HartParameterCommandData gives a bit offset, a bit width, the format used to decode the field
 * and its parameter id. The constructor registers all of them in ResponseData, the reply list, and
 * adds no request data.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MpcSpecific.Dtm.Commands
{
    class Command128 : HartCommand
    {
        public Command128()
            : base(128, CommandType.Read)
        {
            // Offsets and widths are in bits, so this field is reply byte 0 and is 8 bits wide.
            var processConnectionType = new HartParameterCommandData(0, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.ProcessConnectionTypeId);

            var processConnectionMaterial = new HartParameterCommandData(8, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.ProcessConnectionMaterialId);

            var OringMaterial = new HartParameterCommandData(16, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.ORingMaterialId);

            // The offset jumps from 16 to 32 here, so reply byte 3 (bits 24 to 31) is not mapped
            // to any parameter.
            var filling = new HartParameterCommandData(32, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.SensorFillingFluidId);

            var nominalMeasuringRange = new HartParameterCommandData(40, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.NominalMeasuringRangeId);

            var staticPressure = new HartParameterCommandData(48, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.StaticPressureId);

            // A second jump, from 48 to 64, leaves reply byte 7 unmapped as well. The last field,
            // at bit 120, brings the mapped reply to 16 bytes.
            var diaphragmSealSize = new HartParameterCommandData(64, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.DiaphragmSealSizeId);

            var flangeType = new HartParameterCommandData(72, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.FlangeTypeId);

            var sealDiaphragmMaterial = new HartParameterCommandData(80, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.SealDiaphragmMaterialId);

            var sealContactFaceMaterial = new HartParameterCommandData(88, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.SealContactFaceMaterialId);

            var sealFillingFluid = new HartParameterCommandData(96, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.SealFillingFluidId);

            var nominalPressure = new HartParameterCommandData(104, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.NominalPressureId);

            var lengthCapillaryH = new HartParameterCommandData(112, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.LengthCapillaryHId);

            var lengthCapillaryL = new HartParameterCommandData(120, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.LengthCapillaryLId);

            // Fields go in the same order as their offsets, and every one of them is
            // response-only.
            ResponseData.Add(processConnectionType);
            ResponseData.Add(processConnectionMaterial);
            ResponseData.Add(OringMaterial);
            ResponseData.Add(filling);
            ResponseData.Add(nominalMeasuringRange);
            ResponseData.Add(staticPressure);
            ResponseData.Add(diaphragmSealSize);
            ResponseData.Add(flangeType);
            ResponseData.Add(sealDiaphragmMaterial);
            ResponseData.Add(sealContactFaceMaterial);
            ResponseData.Add(sealFillingFluid);
            ResponseData.Add(nominalPressure);
            ResponseData.Add(lengthCapillaryH);
            ResponseData.Add(lengthCapillaryL);
        }
    }
}
