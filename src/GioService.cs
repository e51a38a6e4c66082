using UnityEngine;

public class GioService : MonoBehaviour
{
    private SystemMaster SystemMaster;

    public bool gio_standby = false;  //位置情報が使える
    public bool isRunning = false;    //起動中で位置を取得済み
    public float latitude = 0;
    public float longitude = 0;

    private double timestamp = 0;

    void Awake()
    {
        SystemMaster = GetComponent<SystemMaster>();
        gio_standby = Input.location.isEnabledByUser;
    }

    void Update()
    {
        // The settings poster follows the service's availability.
        if (gio_standby != Input.location.isEnabledByUser)
        {
            gio_standby = Input.location.isEnabledByUser;
            Debug.Log("▽gio_standby " + gio_standby);
            if (GameObject.Find("poster_setting"))
                GameObject.Find("poster_setting").GetComponent<poster_setting>().switchGioServiceState(gio_standby);
        }

        // Each new fix moves the chart.
        bool running = Input.location.status == LocationServiceStatus.Running;
        if (running && Input.location.lastData.timestamp != timestamp)
        {
            LocationInfo info = Input.location.lastData;
            timestamp = info.timestamp;
            latitude = info.latitude;
            longitude = info.longitude;
            isRunning = true;
            SystemMaster.upDateGioData(latitude, longitude);
        }
        isRunning = running && timestamp > 0;
    }

    public void startGio()
    {
        Debug.Log("▽startGio");
        // The last known fix counts as new once the service runs.
        timestamp = 0;
        Input.location.Start();
    }

    public void stopGio()
    {
        Debug.Log("▽stopGio");
        Input.location.Stop();
        isRunning = false;
    }
}
