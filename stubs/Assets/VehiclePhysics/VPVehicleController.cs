// Stand-in for the Vehicle Physics Pro asset: the vehicle controller (global namespace, as the
// bus scripts name it without `using VehiclePhysics`); it only holds the settings they set.
using VehiclePhysics;

public class VPVehicleController : VehicleBase
{
    public DrivingAidSettings antiLock = new DrivingAidSettings();
    public DrivingAidSettings antiSpin = new DrivingAidSettings();
    public DrivingAidSettings stabilityControl = new DrivingAidSettings();
    public DrivingAidSettings tractionControl = new DrivingAidSettings();
    public Engine.ClutchSettings clutch = new Engine.ClutchSettings();
    public Gearbox.Settings gearbox = new Gearbox.Settings();
    public SteeringAids.Settings steeringAids = new SteeringAids.Settings();
}
